using System.Collections.Generic;
using System.Linq;

//  ############################################################################
//  ### THIS FILE WILL BE OVERWRITTEN BY CODE GENERATION, DO NOT EDIT IT!
//  ############################################################################

namespace TaltaBex
{
    /// <summary>
    /// Class for Royal type RoyalPerformanceConnection: Performance View
    /// </summary>
    public class RoyalPerformanceConnection : RoyalConnection
    {
        public const string ObjectTypeName = "RoyalPerformanceConnection";	
        public const string ObjectTypeFullName = "Performance View";
        public const string ObjectTypeShortName = "Performance View";

        /// <summary>
        /// Constructor of type RoyalPerformanceConnection
        /// </summary>
        public RoyalPerformanceConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }
        public override string ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/RoyalPerformanceConnection"; } }
        public override int RoyalObjectTypeSortOrder { get {  return 1600; } }

        #region Properties

        //  ##################################################
        //  ###  Content for prop group: (no group)
        //  ##################################################
          
        // Show Counter List
        private static readonly RoyalProperty<bool> _ShowCounterList = new RoyalProperty<bool>("ShowCounterList", false)	{DefaultValue = true, Category = "Advanced", FriendlyName = "Show Counter List", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowCounterList
        {
            get { return GetPropertyValue<bool>(_ShowCounterList); }
            set { SetPropertyValue(_ShowCounterList, value); } 
        }
          
        // Show Chart Legend
        private static readonly RoyalProperty<bool> _ShowChartLegend = new RoyalProperty<bool>("ShowChartLegend", false)	{DefaultValue = false, Category = "Advanced", FriendlyName = "Show Chart Legend", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowChartLegend
        {
            get { return GetPropertyValue<bool>(_ShowChartLegend); }
            set { SetPropertyValue(_ShowChartLegend, value); } 
        }
          
        // Sample Automatically
        private static readonly RoyalProperty<bool> _SampleAutomatically = new RoyalProperty<bool>("SampleAutomatically", false)	{DefaultValue = true, Category = "Advanced", FriendlyName = "Sample Automatically", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool SampleAutomatically
        {
            get { return GetPropertyValue<bool>(_SampleAutomatically); }
            set { SetPropertyValue(_SampleAutomatically, value); } 
        }
          
        // Update Interval
        private static readonly RoyalProperty<int> _UpdateInterval = new RoyalProperty<int>("UpdateInterval", false)	{DefaultValue = 1, Category = "Advanced", FriendlyName = "Update Interval", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int UpdateInterval
        {
            get { return GetPropertyValue<int>(_UpdateInterval); }
            set { SetPropertyValue(_UpdateInterval, value); } 
        }
          
        // Number of Samples
        private static readonly RoyalProperty<int> _NumberOfSamples = new RoyalProperty<int>("NumberOfSamples", false)	{DefaultValue = 120, Category = "Advanced", FriendlyName = "Number of Samples", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int NumberOfSamples
        {
            get { return GetPropertyValue<int>(_NumberOfSamples); }
            set { SetPropertyValue(_NumberOfSamples, value); } 
        }
          
        // Polling Timeout Strategy
        private static readonly RoyalProperty<int> _PollingTimeoutStrategy = new RoyalProperty<int>("PollingTimeoutStrategy", false)	{DefaultValue = 0, Category = "Advanced", FriendlyName = "Polling Timeout Strategy", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int PollingTimeoutStrategy
        {
            get { return GetPropertyValue<int>(_PollingTimeoutStrategy); }
            set { SetPropertyValue(_PollingTimeoutStrategy, value); } 
        }
          
        //  ##################################################
        //  ###  Content for prop group: Colors
        //  ##################################################
          
        // Chart Background Color 1
        private static readonly RoyalProperty<string> _ChartBackground1 = new RoyalProperty<string>("ChartBackground1", false)	{DefaultValue = "#FFFFFF", Category = "Colors", FriendlyName = "Chart Background Color 1", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string ChartBackground1
        {
            get { return GetPropertyValue<string>(_ChartBackground1); }
            set { SetPropertyValue(_ChartBackground1, value); } 
        }
          
        // Chart Background Color 2
        private static readonly RoyalProperty<string> _ChartBackground2 = new RoyalProperty<string>("ChartBackground2", false)	{DefaultValue = "#F5F5F5", Category = "Colors", FriendlyName = "Chart Background Color 2", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string ChartBackground2
        {
            get { return GetPropertyValue<string>(_ChartBackground2); }
            set { SetPropertyValue(_ChartBackground2, value); } 
        }
          
        // Appearance
        private static readonly RoyalProperty<string> _AppearanceName = new RoyalProperty<string>("AppearanceName", false)	{DefaultValue = "Default", Category = "Colors", FriendlyName = "Appearance", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string AppearanceName
        {
            get { return GetPropertyValue<string>(_AppearanceName); }
            set { SetPropertyValue(_AppearanceName, value); } 
        }
          
        // Time Bar Color
        private static readonly RoyalProperty<string> _TimeBarColor = new RoyalProperty<string>("TimeBarColor", false)	{DefaultValue = "#FF9999", Category = "Colors", FriendlyName = "Time Bar Color", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string TimeBarColor
        {
            get { return GetPropertyValue<string>(_TimeBarColor); }
            set { SetPropertyValue(_TimeBarColor, value); } 
        }
          
        //  ##################################################
        //  ###  Content for prop group: Counter List
        //  ##################################################
          
        // Counter List
        private static readonly RoyalProperty<string[]> _CounterList = new RoyalProperty<string[]>("CounterList", false)	{DefaultValue = new string[] {}, Category = "Counter List", FriendlyName = "Counter List", SortOrder = 5, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, SkipIsModifiedCheck = false };
        public string[] CounterList
        {
            get { return GetPropertyValue<string[]>(_CounterList); }
            set { SetPropertyValue(_CounterList, value); } 
        }
          
        //  ##################################################
        //  ###  Content for prop group: Dashboard
        //  ##################################################
          
        // Show Chart Legend in Dashboard
        private static readonly RoyalProperty<bool> _DashboardShowChartLegend = new RoyalProperty<bool>("DashboardShowChartLegend", false)	{DefaultValue = false, Category = "Dashboard", FriendlyName = "Show Chart Legend in Dashboard", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardShowChartLegend
        {
            get { return GetPropertyValue<bool>(_DashboardShowChartLegend); }
            set { SetPropertyValue(_DashboardShowChartLegend, value); } 
        }
          
        // Sample Automatically in Dashboard
        private static readonly RoyalProperty<bool> _DashboardSampleAutomatically = new RoyalProperty<bool>("DashboardSampleAutomatically", false)	{DefaultValue = false, Category = "Dashboard", FriendlyName = "Sample Automatically in Dashboard", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardSampleAutomatically
        {
            get { return GetPropertyValue<bool>(_DashboardSampleAutomatically); }
            set { SetPropertyValue(_DashboardSampleAutomatically, value); } 
        }
          
        //  ##################################################
        //  ###  Content for prop group: Display Options
        //  ##################################################
          
        // Scroll Mode
        private static readonly RoyalProperty<int> _DataCollectionMode = new RoyalProperty<int>("DataCollectionMode", false)	{DefaultValue = 0, Category = "Display Options", FriendlyName = "Scroll Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int DataCollectionMode
        {
            get { return GetPropertyValue<int>(_DataCollectionMode); }
            set { SetPropertyValue(_DataCollectionMode, value); } 
        }
          
        // Chart Title
        private static readonly RoyalProperty<string> _ChartTitle = new RoyalProperty<string>("ChartTitle", false)	{DefaultValue = string.Empty, Category = "Display Options", FriendlyName = "Chart Title", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string ChartTitle
        {
            get { return GetPropertyValue<string>(_ChartTitle); }
            set { SetPropertyValue(_ChartTitle, value); } 
        }
          
        // Vertical Axis Caption
        private static readonly RoyalProperty<string> _VerticalAxis = new RoyalProperty<string>("VerticalAxis", false)	{DefaultValue = string.Empty, Category = "Display Options", FriendlyName = "Vertical Axis Caption", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string VerticalAxis
        {
            get { return GetPropertyValue<string>(_VerticalAxis); }
            set { SetPropertyValue(_VerticalAxis, value); } 
        }
          
        // Show Vertical Grid
        private static readonly RoyalProperty<bool> _ShowVerticalGrid = new RoyalProperty<bool>("ShowVerticalGrid", false)	{DefaultValue = false, Category = "Display Options", FriendlyName = "Show Vertical Grid", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowVerticalGrid
        {
            get { return GetPropertyValue<bool>(_ShowVerticalGrid); }
            set { SetPropertyValue(_ShowVerticalGrid, value); } 
        }
          
        // Show Horizontal Grid
        private static readonly RoyalProperty<bool> _ShowHorizontalGrid = new RoyalProperty<bool>("ShowHorizontalGrid", false)	{DefaultValue = true, Category = "Display Options", FriendlyName = "Show Horizontal Grid", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowHorizontalGrid
        {
            get { return GetPropertyValue<bool>(_ShowHorizontalGrid); }
            set { SetPropertyValue(_ShowHorizontalGrid, value); } 
        }
          
        // Show Vertical Scale Numbers
        private static readonly RoyalProperty<bool> _ShowVerticalScaleNumbers = new RoyalProperty<bool>("ShowVerticalScaleNumbers", false)	{DefaultValue = true, Category = "Display Options", FriendlyName = "Show Vertical Scale Numbers", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowVerticalScaleNumbers
        {
            get { return GetPropertyValue<bool>(_ShowVerticalScaleNumbers); }
            set { SetPropertyValue(_ShowVerticalScaleNumbers, value); } 
        }
          
        // Show Time Axis Labels
        private static readonly RoyalProperty<bool> _ShowTimeAxisLabels = new RoyalProperty<bool>("ShowTimeAxisLabels", false)	{DefaultValue = true, Category = "Display Options", FriendlyName = "Show Time Axis Labels", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool ShowTimeAxisLabels
        {
            get { return GetPropertyValue<bool>(_ShowTimeAxisLabels); }
            set { SetPropertyValue(_ShowTimeAxisLabels, value); } 
        }
          
        // Automatic Vertical Scale
        private static readonly RoyalProperty<bool> _AutomaticVerticalScale = new RoyalProperty<bool>("AutomaticVerticalScale", false)	{DefaultValue = true, Category = "Display Options", FriendlyName = "Automatic Vertical Scale", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool AutomaticVerticalScale
        {
            get { return GetPropertyValue<bool>(_AutomaticVerticalScale); }
            set { SetPropertyValue(_AutomaticVerticalScale, value); } 
        }
          
        // Max. Vertical Scale
        private static readonly RoyalProperty<int> _MaxVerticalScale = new RoyalProperty<int>("MaxVerticalScale", false)	{DefaultValue = 100, Category = "Display Options", FriendlyName = "Max. Vertical Scale", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int MaxVerticalScale
        {
            get { return GetPropertyValue<int>(_MaxVerticalScale); }
            set { SetPropertyValue(_MaxVerticalScale, value); } 
        }
          
        // Min. Vertical Scale
        private static readonly RoyalProperty<int> _MinVerticalScale = new RoyalProperty<int>("MinVerticalScale", false)	{DefaultValue = 0, Category = "Display Options", FriendlyName = "Min. Vertical Scale", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int MinVerticalScale
        {
            get { return GetPropertyValue<int>(_MinVerticalScale); }
            set { SetPropertyValue(_MinVerticalScale, value); } 
        }
          
        // Point Marker Type
        private static readonly RoyalProperty<int> _PointMarkerKind = new RoyalProperty<int>("PointMarkerKind", false)	{DefaultValue = 0, Category = "Display Options", FriendlyName = "Point Marker Type", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, SkipIsModifiedCheck = false };
        public int PointMarkerKind
        {
            get { return GetPropertyValue<int>(_PointMarkerKind); }
            set { SetPropertyValue(_PointMarkerKind, value); } 
        }
          
        // Point Marker Size
        private static readonly RoyalProperty<int> _PointMarkerSize = new RoyalProperty<int>("PointMarkerSize", false)	{DefaultValue = 0, Category = "Display Options", FriendlyName = "Point Marker Size", SortOrder = 120, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, SkipIsModifiedCheck = false };
        public int PointMarkerSize
        {
            get { return GetPropertyValue<int>(_PointMarkerSize); }
            set { SetPropertyValue(_PointMarkerSize, value); } 
        }
          
        //  ##################################################
        //  ###  End content for property groups
        //  ##################################################
          
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
              {_ShowCounterList.Name, _ShowCounterList}
            , {_ShowChartLegend.Name, _ShowChartLegend}
            , {_SampleAutomatically.Name, _SampleAutomatically}
            , {_UpdateInterval.Name, _UpdateInterval}
            , {_NumberOfSamples.Name, _NumberOfSamples}
            , {_PollingTimeoutStrategy.Name, _PollingTimeoutStrategy}
            , {_ChartBackground1.Name, _ChartBackground1}
            , {_ChartBackground2.Name, _ChartBackground2}
            , {_AppearanceName.Name, _AppearanceName}
            , {_TimeBarColor.Name, _TimeBarColor}
            , {_CounterList.Name, _CounterList}
            , {_DashboardShowChartLegend.Name, _DashboardShowChartLegend}
            , {_DashboardSampleAutomatically.Name, _DashboardSampleAutomatically}
            , {_DataCollectionMode.Name, _DataCollectionMode}
            , {_ChartTitle.Name, _ChartTitle}
            , {_VerticalAxis.Name, _VerticalAxis}
            , {_ShowVerticalGrid.Name, _ShowVerticalGrid}
            , {_ShowHorizontalGrid.Name, _ShowHorizontalGrid}
            , {_ShowVerticalScaleNumbers.Name, _ShowVerticalScaleNumbers}
            , {_ShowTimeAxisLabels.Name, _ShowTimeAxisLabels}
            , {_AutomaticVerticalScale.Name, _AutomaticVerticalScale}
            , {_MaxVerticalScale.Name, _MaxVerticalScale}
            , {_MinVerticalScale.Name, _MinVerticalScale}
            , {_PointMarkerKind.Name, _PointMarkerKind}
            , {_PointMarkerSize.Name, _PointMarkerSize}
        };
         
        protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;
  
        protected override void InitializeProperties()
        {
            //normal properties
            base.InitializeProperties();
            if (AllProperties == null)
            {
                // combine base properties and local properties
                var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                foreach (var localProperty in LocalProperties.ToList())
                {
                    allProperties[localProperty.Key] = localProperty.Value;
                }
                AllProperties = allProperties;
            }
    
            // register the own object properties.
            RegisteredProperties = AllProperties;

            //password properties (for passwords or key references, etc..) which must be encrypted when saving a file
            if (PasswordProperties == null)
            {
                var allPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var localProperty in LocalPasswordProperties.ToList())
                {
                    allPasswordProperties[localProperty.Key] = localProperty.Value;
                }
                PasswordProperties = allPasswordProperties;

            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };
  
        protected static new Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion Properties

       #region Other Variables (not necessarily stored on disk)

        public int TempSelectedIndex { get; set; }
        public bool TempIsSampling { get; set; }
        public bool TempIsCounterListVisible { get; set; }
        public bool TempIsLegendVisible { get; set; }
        public bool TempIsSelectedCounterHighlighted { get; set; }
        
        #endregion Other Variables (not necessarily stored on disk)
    }
}
