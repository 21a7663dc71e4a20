/*
 * Shapes one full result of IRestApi.GetAllVehicle: market, generation and power descriptors, bolt
 * data for the front and rear axles, and a list of WheelPair fitments. Each fitment carries a
 * front and a rear wheel with rim, tire and pressure specs. Numeric specs are nullable, so a
 * missing figure stays null instead of becoming zero. The nested market and generation types
 * mirror those in WheelSizeEngine but store names exactly as given, with no formatname. The
 * constructor starts wheels as an empty list, and callers fill the display strings at the end.
 */
using System.Collections.Generic;

namespace VeldaRa.Model
{
    public class WheelSizeVehicle
    {
        /// <summary>
        /// Market descriptor with a slug, an abbr and two name strings.
        /// </summary>
        public class marketDesc
        {
            public string slug { get; set; }
            public string abbr { get; set; }
            public string name { get; set; }
            public string name_en { get; set; }
        }

        public class generationDesc
        {
            public class bodyDesc
            {
                public string title { get; set; }
                public string image { get; set; }
            }

            public string name { get; set; }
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

        /// <summary>
        /// One fitment option. Its flags describe the pair as a whole, while front and rear each
        /// hold a full wheel spec.
        /// </summary>
        public class WheelPair
        {
            public class wheel
            {
                /// <summary>
                /// Pressure as three doubles, one for each unit named bar, psi and kPa.
                /// </summary>
                public class tire_pressures
                {
                    public double bar { get; set; }
                    public double psi { get; set; }
                    public double kPa { get; set; }
                }

                public tire_pressures tire_pressure { get; set; }
                public string rim { get; set; }
                /// <summary>
                /// Each nullable spec here and in the outer class uses a backing field whose setter
                /// stores null and non-null values alike. It therefore acts as a plain property,
                /// with null marking a missing figure.
                /// </summary>
                private double? _rim_diameter;
                public double? rim_diameter
                {
                    get { return _rim_diameter; }
                    set { if (value == null) _rim_diameter = null; else _rim_diameter = value; }
                }
                private double? _rim_width;
                public double? rim_width
                {
                    get { return _rim_width; }
                    set { if (value == null) _rim_width = null; else _rim_width = value; }
                }
                private double? _rim_offset;
                public double? rim_offset
                {
                    get { return _rim_offset; }
                    set { if (value == null) _rim_offset = null; else _rim_offset = value; }
                }
                public string tire { get; set; }
                public string tire_sizing_system { get; set; }
                public string tire_construction { get; set; }
                private double? _tire_width;
                public double? tire_width
                {
                    get { return _tire_width; }
                    set { if (value == null) _tire_width = null; else _tire_width = value; }
                }
                private double? _tire_aspect_ratio;
                public double? tire_aspect_ratio
                {
                    get { return _tire_aspect_ratio; }
                    set { if (value == null) _tire_aspect_ratio = null; else _tire_aspect_ratio = value; }
                }
                private double? _tire_diameter;
                public double? tire_diameter
                {
                    get { return _tire_diameter; }
                    set { if (value == null) _tire_diameter = null; else _tire_diameter = value; }
                }
                private double? _tire_section_width;
                public double? tire_section_width
                {
                    get { return _tire_section_width; }
                    set { if (value == null) _tire_section_width = null; else _tire_section_width = value; }
                }
                public bool tire_is_82series { get; set; }
                private int? _load_index;
                public int? load_index
                {
                    get { return _load_index; }
                    set { if (value == null) _load_index = null; else _load_index = value; }
                }
                public string speed_index { get; set; }
            }
            /// <summary>
            /// These flags apply to the whole pair, not to one axle.
            /// </summary>
            public bool is_stock { get; set; }
            public bool showing_fp_only { get; set; }
            public bool is_recommended_for_winter { get; set; }
            public bool is_runflat_tires { get; set; }
            /// <summary>
            /// front and rear stay null until they are assigned.
            /// </summary>
            public wheel front { get; set; }
            public wheel rear { get; set; }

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
        public string engine_code { get; set; }
        public string lock_type { get; set; }
        public string lock_text { get; set; }
        /// <summary>
        /// Stud count, pcd and centre bore without the rear_axis prefix are stored apart from the
        /// rear_axis versions below, so code that reads one axle must take the matching set.
        /// </summary>
        private int? _stud_holes;
        public int? stud_holes
        {
            get { return _stud_holes; }
            set { if (value == null) _stud_holes = null; else _stud_holes = value; }
        }
        private double? _pcd;
        public double? pcd
        {
            get { return _pcd; }
            set { if (value == null) _pcd = null; else _pcd = value; }
        }
        private double? _centre_bore;
        public double? centre_bore
        {
            get { return _centre_bore; }
            set { if (value == null) _centre_bore = null; else _centre_bore = value; }
        }
        /// <summary>
        /// bolt_pattern is kept as text next to the numeric stud_holes and pcd, and nothing in this
        /// class keeps them in step.
        /// </summary>
        public string bolt_pattern { get; set; }
        private int? _rear_axis_stud_holes;
        public int? rear_axis_stud_holes
        {
            get { return _rear_axis_stud_holes; }
            set { if (value == null) _rear_axis_stud_holes = null; else _rear_axis_stud_holes = value; }
        }
        private double? _rear_axis_pcd;
        public double? rear_axis_pcd
        {
            get { return _rear_axis_pcd; }
            set { if (value == null) _rear_axis_pcd = null; else _rear_axis_pcd = value; }
        }
        private double? _rear_axis_centre_bore;
        public double? rear_axis_centre_bore
        {
            get { return _rear_axis_centre_bore; }
            set { if (value == null) _rear_axis_centre_bore = null; else _rear_axis_centre_bore = value; }
        }
        public string rear_axis_bolt_pattern { get; set; }
        /// <summary>
        /// The constructor sets this to an empty list, but its public setter can still replace it
        /// with null.
        /// </summary>
        public List<WheelPair> wheels { get; set; }
        /// <summary>
        /// These six strings are plain settable fields. This class never derives them from wheels
        /// or the other specs.
        /// </summary>
        public string torque { get; set; }
        public string listTire { get; set; }
        public string listTireF { get; set; }
        public string listTireR { get; set; }
        public string LabelF { get; set; }
        public string LabelR { get; set; }

        /// <summary>
        /// Starting wheels as an empty list lets callers add fitments or loop over them on a fresh
        /// instance without a null check.
        /// </summary>
        public WheelSizeVehicle()
        {
            wheels = new List<WheelPair>();
        }
    }
}
