/*
 * Reads, adds and removes saved vehicle favorites through the shared App.Database connection.
 * Entries are matched on make, year, model, engine and tire, not on fav_ID.
 */
using System.Collections.Generic;
using System.Linq;

using VeldaRa.Model;

namespace VeldaRa.Data
{
    public class FavoriteTable
    {
        public FavoriteTable()
        {
        }

        public List<Favorite> GetFavoriteList()
        {
            return App.Database._database.Table<Favorite>().ToList();
        }

        /// <summary>
        /// The placeholders run make, model, tire, year, engine, so the arguments are reordered
        /// from the signature to fill them in that order. The slug columns are not consulted.
        /// </summary>
        public List<Favorite> GetFavoriteListSlug(string make, string year, string model, string engine, string tire)
        {

            return App.Database._database.Query<Favorite>("SELECT * FROM Favorite WHERE fav_Make = ? and fav_Model = ? and fav_Tire = ? and fav_Year = ? and fav_Engine = ?", make, model, tire, year, engine);

        }
        /// <summary>
        /// Uses the same query and argument order as GetFavoriteListSlug.
        /// </summary>
        public List<Favorite> GetFavorite(string make, string year, string model, string engine, string tire)
        {

            return App.Database._database.Query<Favorite>("SELECT * FROM Favorite WHERE fav_Make = ? and fav_Model = ? and fav_Tire = ? and fav_Year = ? and fav_Engine = ?", make, model, tire, year, engine);

        }
        public int insertFavorite(Favorite _favorite)
        {
            return App.Database._database.Insert(_favorite);
        }
        /// <summary>
        /// Finds the first stored row whose five vehicle fields equal the argument's and deletes it
        /// by that row's primary key, so the argument's fav_ID need not be set.
        /// </summary>
        public int deleteFavorite(Favorite _favorite)
        {
            var favorite = App.Database._database.Table<Favorite>().Where(x => x.fav_Make == _favorite.fav_Make && x.fav_Year == _favorite.fav_Year && x.fav_Model == _favorite.fav_Model && x.fav_Engine == _favorite.fav_Engine && x.fav_Tire == _favorite.fav_Tire).FirstOrDefault();
            return App.Database._database.Delete(favorite);
        }
    }
}
