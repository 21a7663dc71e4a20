/*
 * Maps the Parametro table: an email and an IMEI string, keyed by an auto-incremented par_id.
 */
using SQLite;

namespace VeldaRa.Model
{
    [Table("Parametro")]
    public class Parameter
    {
        [PrimaryKey, AutoIncrement, Column("par_id")]
        public int par_id { get; set; }

        [Column("par_email")]
        public string par_email { get; set; }

        [Column("par_IMEI")]
        public string par_IMEI { get; set; }

    }
}
