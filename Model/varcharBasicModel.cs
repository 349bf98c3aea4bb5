using System.Collections.Generic;
namespace Model
{
    /// <summary>
    /// 通道列表 (all interfaces, as the other status pages read them through InterfaceBLL).
    /// </summary>
    public class varcharBasicModel
    {
        public List<Interface> GetInterfaceList()
        {
            return new BLL.InterfaceBLL().GetModelList("");
        }
    }
}
