/*
 * It has no access modifier, so it is internal to its assembly, and it exposes font descriptions,
 * lookup by alias and cache removal by alias.
 */
using System.Collections.Generic;

namespace UICommon.Fonts
{
    
         interface IFontConfigurationReader
        {
            void Read();

            List<IFontDescription> Descriptions { get; }
            IFontDescription GetFontDescription(string alias);

            void RemoveDirtyCache(string alias);
        }
    
}
