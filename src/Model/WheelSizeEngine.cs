/*
 * Shapes one trim-level result of IRestApi.GetAllEngine, with nested market, generation and power
 * descriptors. Setting a market or generation name also sets formatname, a display suffix, so the
 * name and its suffix change together; an empty name clears both to null. Unlike WheelSizeVehicle,
 * which reuses this endpoint with an added trim filter, this type carries no wheel or bolt data.
 */
using System;
using System.Collections.Generic;

namespace VeldaRa.Model
{
    public class WheelSizeEngine
    {
        public class marketDesc
        {
            private string _name;

            public string slug { get; set; }
            public string abbr { get; set; }
            public string name
            {
                get
                {
                    return _name;
                }
                set
                {
                    // Only the empty string takes the else branch. The suffix removes "domestic"
                    // in either case and wraps what remains in parentheses, so "Europe" gives "
                    // (Europe)" and "Domestic" gives " ()". name keeps the raw value.
                    if (value != "")
                    {
                        formatname = " (" + value.Replace("domestic", "").Replace("Domestic", "") + ")";
                        _name = value;
                    }
                    else
                    {
                        formatname = null;
                        _name = null;
                    }
                }
            }
            public string formatname { get; set; }
            public string name_en { get; set; }
        }

        public class generationDesc
        {
            private string _name;
            public class bodyDesc
            {
                public string title { get; set; }
                public string image { get; set; }
            }

            public string name
            {
                get
                {
                    return _name;
                }
                set
                {
                    if (value != "")
                    {
                        // Wraps the generation name in brackets, so "II" becomes " [II]". name
                        // keeps the raw value.
                        formatname = " [" + value + "]";
                        _name = value;
                    }
                    else
                    {
                        formatname = null;
                        _name = null;
                    }
                }
            }

            public string formatname { get; set; }
            public List<bodyDesc> bodies { get; set; }

            public int start_year { get; set; }
            public int end_year { get; set; }
            public List<int> years { get; set; }
        }

        /// <summary>
        /// Engine output as three doubles named PS, hp and kW.
        /// </summary>
        public class powerDesc
        {
            public double PS { get; set; }
            public double hp { get; set; }
            public double kW { get; set; }
        }

        public int ID { get; set; }
        public string slug { get; set; }
        public marketDesc market { get; set; }
        public string body { get; set; }
        public string trim { get; set; }
        public generationDesc generation { get; set; }
        public List<string> trim_attributes { get; set; }
        public List<string> trim_body_types { get; set; }
        public string fuel { get; set; }
        public string engine_type { get; set; }
        public powerDesc power { get; set; }
    }
}
