namespace AlteRix.Wpf.Block.Core.Models
{
    /// <summary>
    /// 选中接口
    /// </summary>
    public interface IChecked
    {
        /// <summary>
        /// 显示选中钩子
        /// </summary>
        bool IsShowChecked { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        bool IsChecked { get; set; }
    }
}
