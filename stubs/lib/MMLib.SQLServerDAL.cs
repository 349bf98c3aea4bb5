// Stands in for the namespace MMLib.SQLServerDAL (the DAL of another build of this product, not in the
// repository): Common/DataTablesHelper.PackagesAndCounts.cs imports it but uses none of its types.
namespace MMLib.SQLServerDAL
{
}
