/*
 * Plain data record of a font's alias, asset name and bundle file.
 */
namespace UICommon.Fonts
{
    internal class FontDescription : IFontDescription
    {
        public string Name { get; set; }
        public string Asset { get; set; }
        public string AssetBundle { get; set; }
    }
}
