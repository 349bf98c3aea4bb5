using System;
using System.Data;
using System.Reflection;
using Model;

namespace Common
{
    /// <summary>
    /// DataRow => Model 的映射(按列名填同名属性，不区分大小写)。规则同其他 DataTablesHelper：
    /// rows 为 null 时返回 null；空值(含 DBNull)的列保留属性默认值；异常记日志后返回已填的对象。
    /// 分组查询(如 getTblExScsubjectclasssg/st)只含部分列，只填这些列。
    /// </summary>
    public partial class DataTablesHelper
    {
        internal static T FillModel<T>(DataRow rows, string name) where T : new()
        {
            if (rows == null)
            {
                return default(T);
            }
            T result = new T();
            try
            {
                foreach (DataColumn column in rows.Table.Columns)
                {
                    PropertyInfo property = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    string text = rows[column].ToString();
                    if (property == null || !property.CanWrite || text == "")
                    {
                        continue;
                    }
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    object value;
                    if (type == typeof(string))
                    {
                        value = text;
                    }
                    else if (type == typeof(bool))
                    {
                        value = text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                    }
                    else if (type == typeof(DateTime))
                    {
                        value = DateTime.Parse(text);
                    }
                    else
                    {
                        value = Convert.ChangeType(rows[column], type);
                    }
                    property.SetValue(result, value, null);
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # " + name + " # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # " + name + " # {0} ", e.ToString());
            }
            return result;
        }

        public static TblExScsttechatuseds getTblExScsttechatusedss(DataRow rows)
        {
            return FillModel<TblExScsttechatuseds>(rows, "getTblExScsttechatusedss");
        }

        public static TblExScstudentinfos getTblExScstudentinfoss(DataRow rows)
        {
            return FillModel<TblExScstudentinfos>(rows, "getTblExScstudentinfoss");
        }

        public static TblExScsubjectclass getTblExScsubjectclasss(DataRow rows)
        {
            return FillModel<TblExScsubjectclass>(rows, "getTblExScsubjectclasss");
        }

        /// <summary>
        /// 注册学科分组：stname, stheadmaster, SUM(stdayslong)
        /// </summary>
        public static TblExScsubjectclass getTblExScsubjectclasssg(DataRow rows)
        {
            return FillModel<TblExScsubjectclass>(rows, "getTblExScsubjectclasssg");
        }

        /// <summary>
        /// 特聘学科分组：stteacher, stsubject, stname, styears, SUM(stdayslong)
        /// </summary>
        public static TblExScsubjectclass getTblExScsubjectclassst(DataRow rows)
        {
            return FillModel<TblExScsubjectclass>(rows, "getTblExScsubjectclassst");
        }

        public static TblExScschoolinfos getTblExScschoolinfos(DataRow rows)
        {
            return FillModel<TblExScschoolinfos>(rows, "getTblExScschoolinfos");
        }

        public static TblExScstudentsign getTblExScstudentsigns(DataRow rows)
        {
            return FillModel<TblExScstudentsign>(rows, "getTblExScstudentsigns");
        }

        public static TblExScsubjectinfos getTblExScsubjectinfoss(DataRow rows)
        {
            return FillModel<TblExScsubjectinfos>(rows, "getTblExScsubjectinfoss");
        }

        public static TblExScteacherinfos getTblExScteacherinfoss(DataRow rows)
        {
            return FillModel<TblExScteacherinfos>(rows, "getTblExScteacherinfoss");
        }

        public static TblExScusmanageinfos getTblExScusmanageinfoss(DataRow rows)
        {
            return FillModel<TblExScusmanageinfos>(rows, "getTblExScusmanageinfoss");
        }

        public static TblClientstreet getTblClientstreetall(DataRow rows)
        {
            return FillModel<TblClientstreet>(rows, "getTblClientstreetall");
        }

        public static TblGroupstreet getTblGroupstreetall(DataRow rows)
        {
            return FillModel<TblGroupstreet>(rows, "getTblGroupstreetall");
        }
    }

    /// <summary>
    /// DataRow => Model 的映射(同 DataTablesHelper)
    /// </summary>
    public class TablesDataHelper
    {
        /// <summary>
        /// 客户通讯录权限
        /// </summary>
        public static Tblclientright getTblclientright(DataRow rows)
        {
            return DataTablesHelper.FillModel<Tblclientright>(rows, "getTblclientright");
        }
    }
}
