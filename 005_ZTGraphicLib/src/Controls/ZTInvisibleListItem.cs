namespace ZTGraphicLib.Controls
{
    /// <summary>
    /// You must add "using ZTGraphicLib.Controls;" before you can use this Interface in this class
    /// </summary>
    public interface ZTInvisibleListItem
    {        
        /// <summary>
        /// When false, ZTScrollableList gives the row no space and leaves it out when deciding the
        /// scroll buttons.
        /// </summary>
        bool isVisible { get; set; }        
    }
}
