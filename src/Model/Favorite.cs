/*
 * Maps a saved vehicle selection to the Favorite table through sqlite-net attributes. Make, year,
 * model, engine and tire each sit beside a matching slug field, and fav_ID is an auto-incremented
 * key that sqlite-net fills in on Insert. Year and YearSlug are ints while the others are strings.
 */
using SQLite;

namespace VeldaRa.Model
{
    [Table("Favorite")]
    public class Favorite
    {

        [PrimaryKey, AutoIncrement, Column("fav_ID")]
        public int fav_ID { get; set; }

        [Column("fav_Make")]
        public string fav_Make { get; set; }

        [Column("fav_Year")]
        public int fav_Year { get; set; }

        [Column("fav_Model")]
        public string fav_Model { get; set; }

        [Column("fav_Engine")]
        public string fav_Engine { get; set; }

        [Column("fav_Tire")]
        public string fav_Tire { get; set; }

        [Column("fav_MakeSlug")]
        public string fav_MakeSlug { get; set; }

        [Column("fav_YearSlug")]
        public int fav_YearSlug { get; set; }

        [Column("fav_ModelSlug")]
        public string fav_ModelSlug { get; set; }

        [Column("fav_EngineSlug")]
        public string fav_EngineSlug { get; set; }

        [Column("fav_TireSlug")]
        public string fav_TireSlug { get; set; }



    }
}
