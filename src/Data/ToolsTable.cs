/*
 * Picks current tools (to_current = 'Y') from the Tools table with raw SQL through the shared
 * App.Database connection. Cone and collet lookups keep the tools whose rim-diameter range is most
 * centred on the given diameter. Flange and speed plate lookups match on bolt count and bolt
 * diameter and sort by brand. The kit lookup needs both values inside a tool's ranges, whatever
 * its type. Every method returns an empty list when no row matches.
 */
using System.Collections.Generic;

using VeldaRa.Model;

namespace VeldaRa.Data
{
    public class ToolsTable
    {
        public ToolsTable()
        {
        }
        /// <summary>
        /// Candidates are tools whose inclusive range holds RimDiam. maxi and mini are its
        /// distances to the top and bottom of each range, and SQLite lets WHERE use those aliases.
        /// ABS(maxi - mini) is twice the distance from RimDiam to the range centre, and the
        /// subquery takes its smallest value over the same candidates, so the best-centred tools
        /// win and ties return several rows. Example: RimDiam 20 against ranges 15–30 (10 vs 5, gap
        /// 5) and 18–24 (4 vs 2, gap 2) keeps only 18–24. All six placeholders receive RimDiam.
        /// </summary>
        public List<Tools> GetConeTools(string RimDiam)
        {
            return App.Database._database.Query<Tools>("SELECT to_rangemax - ?  maxi, " +
                                                                     "? - to_rangemin mini, " +
                                                                     "* " +
                                                                "FROM Tools " +
                                                               "WHERE  ?  BETWEEN to_rangemin and to_rangemax " +
                                                                 "AND to_type = 'Cone' " +
                                                                 "AND to_current = 'Y' " +
                                                                 "AND ABS(maxi - mini) = (SELECT MIN(ABS(((to_rangemax - ?) - " +
                                                                                      "(? - to_rangemin)))) " +
                                                                                     "FROM Tools " +
                                                                                    "WHERE ? BETWEEN to_rangemin and to_rangemax " +
                                                                                      "AND to_type = 'Cone' " +
                                                                                      "AND to_current = 'Y') ", RimDiam, RimDiam, RimDiam, RimDiam, RimDiam, RimDiam);
        }
        /// <summary>
        /// Makes the same centring selection as GetConeTools, limited to 'Collet' rows.
        /// </summary>
        public List<Tools> GetColletTools(string RimDiam)
        {
            return App.Database._database.Query<Tools>("SELECT to_rangemax - ?  maxi, " +
                                                                     "? - to_rangemin mini, " +
                                                                     "* " +
                                                                "FROM Tools " +
                                                               "WHERE  ?  BETWEEN to_rangemin and to_rangemax " +
                                                                 "AND to_type = 'Collet' " +
                                                                 "AND to_current = 'Y' " +
                                                                 "AND ABS(maxi - mini) = (SELECT MIN(ABS(((to_rangemax - ?) - " +
                                                                                      "(? - to_rangemin)))) " +
                                                                                     "FROM Tools " +
                                                                                    "WHERE ? BETWEEN to_rangemin and to_rangemax " +
                                                                                      "AND to_type = 'Collet' " +
                                                                                      "AND to_current = 'Y') ", RimDiam, RimDiam, RimDiam, RimDiam, RimDiam, RimDiam);
        }
        /// <summary>
        /// Bolt count and bolt diameter must both match exactly. The arguments go RimBolt then
        /// RimBoltDiam to follow the placeholder order, not the signature order.
        /// </summary>
        public List<Tools> GetFlangeTools(string RimBoltDiam, int RimBolt)
        {
            return App.Database._database.Query<Tools>("SELECT *                  " +
                                                           "FROM Tools               " +
                                                          "WHERE to_bolt = ?         " +
                                                            "AND to_boltdiam = ?      " +
                                                            "AND to_current = 'Y'     " +
                                                            "AND to_type = 'Flange Plate'  " +
                                                      "ORDER BY to_brand", RimBolt, RimBoltDiam);
        }

        /// <summary>
        /// Unlike flange plates, the bolt diameter only has to fall inside the inclusive span from
        /// to_Boltdiam to to_boltdiammax. For example, a plate spanning 100–120 matches a bolt
        /// diameter of 110 with the same bolt count.
        /// </summary>
        public List<Tools> GetSpeedPlateTools(string RimBoltDiam, int RimBolt)
        {
            return App.Database._database.Query<Tools>("SELECT *                                           " +
                                                           "FROM Tools                                        " +
                                                          "WHERE to_bolt = ?                                  " +
                                                            "AND ? BETWEEN to_Boltdiam AND to_boltdiammax      " +
                                                            "AND to_type = 'Speed Plate'                      " +
                                                            "AND to_current = 'Y'                             " +
                                                      "ORDER BY to_brand", RimBolt, RimBoltDiam);
        }
        /// <summary>
        /// No to_type filter is applied, so any current tool qualifies when its bolt count equals
        /// RimBolt and both its rim range and its bolt-diameter span contain the given values. The
        /// arguments are reordered to RimBolt, RimDiam, RimBoltDiam to match the placeholders.
        /// </summary>
        public List<Tools> GetKitTools(string RimBoltDiam, string RimDiam, int RimBolt)
        {
            return App.Database._database.Query<Tools>("SELECT *                                           " +
                                                           "FROM Tools                                        " +
                                                          "WHERE to_bolt = ?                                  " +
                                                            "AND ? BETWEEN to_rangemin AND to_rangemax         " +
                                                            "AND ? BETWEEN to_Boltdiam AND to_boltdiammax      " +
                                                            "AND to_current = 'Y'                             " +
                                                      "ORDER BY to_brand", RimBolt, RimDiam, RimBoltDiam);
        }
    }
}
