/*
 * Maps rows of the Tools table that ToolsTable queries. Each row holds a type string (the queries
 * filter on Cone, Collet, Flange Plate and Speed Plate), brand and part data, a rim diameter range
 * to_Rangemin..to_Rangemax, bolt count and bolt diameter. A to_Current value of 'Y' marks the rows
 * those queries return.
 */
using SQLite;

namespace VeldaRa.Model
{
    [Table("Tools")]
    public class Tools
    {
        [PrimaryKey, AutoIncrement, Column("to_ID")]
        public int to_ID { get; set; }

        [Column("to_Type")]
        public string to_Type { get; set; }

        [Column("to_Brand")]
        public int to_Brand { get; set; }

        [Column("to_Number")]
        public int to_Number { get; set; }

        [Column("to_Description")]
        public string to_Description { get; set; }

        [Column("to_Rangemin")]
        public double to_Rangemin { get; set; }

        [Column("to_Rangemax")]
        public double to_Rangemax { get; set; }

        [Column("to_Bolt")]
        public int to_Bolt { get; set; }

        [Column("to_Boltdiam")]
        public double to_Boltdiam { get; set; }

        [Column("to_Partnumber")]
        public string to_Partnumber { get; set; }

        [Column("to_Application")]
        public string to_Application { get; set; }

        [Column("to_Current")]
        public string to_Current { get; set; }

        [Column("to_Image")]
        public string to_Image { get; set; }

    }
}
