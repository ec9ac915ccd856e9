using System.IO;

namespace Metadata
{
    /// <summary>
    /// Chapter grading uses ChapterGradeCondition; this copy is used by StarTemplate grades. Stream
    /// layouts are identical.
    /// </summary>
    [System.Serializable]
    public class ArenaGradeCondition : SerializableMetadata
    {
        /// <summary>
        /// 比较条件
        /// 满足日志  eg:"连击" "more" "500" 
        /// 满足OP    eg:"score" "more" "90000"
        /// 满足区间  eg: "accuracy" "less_equal" "80 90"
        /// </summary>
        [System.Serializable]
        public enum Condition
        {
            Less,           //小于
            LessEqual,      //小于等于
            Equal,           //等于
            LargeEqual,      //大于等于
            Large,          //大于
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        [System.Serializable]
        public enum DataType
        {
            PerfectNum,     //完美数
            GoodNum,        //好评数
            CoolNum,        //酷数
            MissNum,        //失误数
            ComboNum,       //连击数
            Score,          //得分
            Accuracy        //准确率
        }

        /// <summary>
        /// 数据筛选类型
        /// </summary>
        [System.Serializable]
        public enum DataFilter
        {
            Single,     //单次
            AddUp,      //累计
            Highest,    //最高
            Lowest,     //最低
            Average,    //平均
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType data_type;

        /// <summary>
        /// 数据筛选类型
        /// </summary>
        public DataFilter data_filter;

        /// <summary>
        /// 判定条件
        /// </summary>
        public Condition condition;

        /// <summary>
        /// 参数1
        /// </summary>
        public double para1;

        /// <summary>
        /// 参数2
        /// </summary>
        public double para2;


        /// <summary>
        /// Same layout as ChapterGradeCondition: condition, filter and data type as enum names,
        /// then two doubles.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            condition = (Condition)System.Enum.Parse(typeof (Condition), reader.ReadString());
            data_filter = (DataFilter)System.Enum.Parse(typeof (DataFilter), reader.ReadString());
            data_type = (DataType)System.Enum.Parse(typeof (DataType), reader.ReadString());
            para1 = reader.ReadDouble();
            para2 = reader.ReadDouble();
        }
    }
}
