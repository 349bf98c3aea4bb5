// Stands in for Velrotix.Framework (an outside framework library, not in the repository and not on any package
// registry): only the enum sysUserType that uservoucherday.aspx casts to int. The values are the manager types the
// sibling statistics pages test as numbers (uservouchersmsday.aspx: 1 business, 3 sees every customer, 2 service,
// 6 finance).
namespace Velrotix.Framework.Enum
{
    public enum sysUserType
    {
        operate = 1,
        customerservice = 2,
        admin = 3,
        manageadmin = 6
    }
}
