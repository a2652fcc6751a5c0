/*
 * Internal font record with settable name, asset and asset bundle strings.
 */
namespace UICommon.Fonts
{
    internal interface IFontDescription
    {
         string Name { get; set; }

        string Asset { get; set; }

        string AssetBundle { get; set; }
    }
}
