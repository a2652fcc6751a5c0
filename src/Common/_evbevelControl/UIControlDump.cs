/*
 * Plain data objects: version and type strings, plus a UIControlData holding an Info string.
 */
using System;

namespace Common._evbevelControl
{
    public class UIControlDump
    {
        /// <summary>
        /// 2018/3/16 封装版本
        /// </summary>
        public string Version
        {
            get;set;
        }
        /// <summary>
        /// 控件类型
        /// </summary>
        public string Type
        {
            get; set;
        }

        /// <summary>
        /// Starts as a new instance, so it is non-null unless assigned null.
        /// </summary>
        public UIControlData Control
        {
            get;
            set;
        }=new UIControlData ();
    }

    public class UIControlData
    {
        public String Info
        {
            get; set;
        }

    }

    
}
