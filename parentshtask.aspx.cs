/// <summary>
/// 任务审核：待审核母任务(同 parentdftaskneedcheck)，另有设置为待鉴定与全部审核通过(action=sendalls)
/// </summary>
public partial class _parentshtask : _parentdftaskneedcheck
{
}
