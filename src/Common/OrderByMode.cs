namespace BRAVETIX.Common
{
    /// <summary>
    /// 树节点排序方式
    /// </summary>
    public enum OrderByMode
    {
        ByName,
        ByOrderIndex
    }
}
