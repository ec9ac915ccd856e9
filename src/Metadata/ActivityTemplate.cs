/*
 * Common activity template, loaded from a binary stream in alphabetical field order. Strings sit
 * behind presence flags, and the category is stored as its enum name. Subclasses override the
 * loader without calling it, so each one repeats all of these reads with its own fields placed
 * among them.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityTemplate : Template
    {
        public ActivityCategory cate;   //活动分类
        public string button_icon;      //按钮图标
        public string short_desc;       //简介
        public string detail_desc;      //详情说明
        public string reward_hint;      //领取说明
        public int priority;
        public int detailInterface;
        public string detail_button_name; //进行活动按钮文字说明
        public int layout_type;
        /// <summary>
        /// These true defaults last only until loading, because the loader always reads all three
        /// flags.
        /// </summary>
        public bool is_show_detail = true;      //显示详情
        public bool is_show_awardlist = true;   //显示面板
        public bool is_visible = true;          //可显示
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean()) 
                button_icon = reader.ReadString();
            // Enum.Parse throws on a name that ActivityCategory does not define, which aborts the
            // load.
            cate = (ActivityCategory)System.Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean())
                detail_button_name = reader.ReadString();
            if (reader.ReadBoolean())
                detail_desc = reader.ReadString();
            detailInterface = reader.ReadInt32();
            // id and name are not declared here; they come from Template and are filled in by this
            // loader.
            id = reader.ReadInt32();
            is_show_awardlist = reader.ReadBoolean();
            is_show_detail = reader.ReadBoolean();
            is_visible = reader.ReadBoolean();
            layout_type = reader.ReadInt32();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            priority = reader.ReadInt32();
            if (reader.ReadBoolean())
                reward_hint = reader.ReadString();
            if (reader.ReadBoolean())
                short_desc = reader.ReadString();
        }
    }
}
