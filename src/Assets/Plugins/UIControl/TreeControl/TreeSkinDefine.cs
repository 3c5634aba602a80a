/*
 * Names of the tree's skin sprites, each defaulting to its property's name.
 */
namespace TreeControl
{
    public class TreeSkinDefine
    {
        public string Expanded { get; set; } = "Expanded";
        public string Collapsed { get; set; } = "Collapsed";
        public string BgImg { get; set; } = "BgImg";
    }
}
