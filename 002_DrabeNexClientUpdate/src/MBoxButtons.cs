namespace DrabeNex.ClientUpdate
{
    /// <summary>
    /// 提示框按钮
    /// </summary>
    public enum MBoxButtons
    {
        OK,
        OKCancel
    }
}
