/*
 * Integrates a power tag's time series into a running cost and keeps a history of past period
 * totals in further tags. When the driver finishes construction, the power and price tags are
 * looked up and the three rates are mapped to time levels. The history tags are then read from a
 * '|'-separated name list, and a Statist is started from the current price value. Before each step
 * the gain is set from the rate for that timestamp's time level. Each change passes the running
 * total to the current price wrapper, and each reset shifts the history and stores the closed
 * period. ThreePriceCalculatorSettingsEditor lets the designer edit the name list through
 * frmThreePriceCalculatorSettings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;

using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.iEnergyTools.Power;
using QUADANIX.iEnergyTools.Power.Price.ThreeRate;

using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.Data;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;

#endregion

namespace QUADANIX.iEnergyTools.Price.ThreeRate.Calculator
{
 /// <summary>
 /// This object represent a three-price calculator based on power time series.
 /// </summary>
 public class iThreeRatePriceCalculator : Component
 {

  #region Fields
  private System.ComponentModel.IContainer components = null;
  private iDriver driver;
  /// <summary>
  /// Wraps the current price tag. It is set only when both the power tag and the current price tag
  /// are found.
  /// </summary>
  private DataWrapper currentPrice;
  /// <summary>
  /// Holds the history slots in name-list order, with slot 0 holding the most recent closed period.
  /// It stays null when the name list is empty.
  /// </summary>
  private List<DataWrapper> lastPriceCollection;
  /// <summary>
  /// Holds the rate source for each time level, which is read on every Changing event.
  /// </summary>
  private Dictionary<TimeLevel, DataTool> mappingRate;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes new instance.
  /// </summary>
  public iThreeRatePriceCalculator( )
  {
   InitializeComponent( );
  }

  /// <summary>
  /// Initializes new instance.
  /// </summary>
  /// <param name="container"> An input container must be a <see cref="System.ComponentModel.IComponent"/> Interface. </param>
  public iThreeRatePriceCalculator( IContainer container )
  {
   container.Add( this );

   InitializeComponent( );
  }
  #endregion

  #region Properties
  /// <summary>
  /// Gets or sets driver object.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Select driver object." )]
  public iDriver Driver
  {
   get { return driver; }
   set
   {
    // Detaching from the old driver first means only the current driver triggers setup. Assigning
    // the same driver again still leaves one handler.
    if( driver != null )
     driver.ConstructionCompleted -= Driver_ConstructionCompleted;
    driver = value;
    if( driver != null )
     driver.ConstructionCompleted += Driver_ConstructionCompleted;

   }
  }

  /// <summary>
  /// Gets or sets current price tag name.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Current price tag name." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string CurrentPriceTagName { get; set; }

  /// <summary>
  /// Gets or sets current power tag name.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Current power tag name." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string PowerTagName { get; set; }

  /// <summary>
  /// Gets or sets off-peak hour rate.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Enter off-peak hour rate. The value will be written between 2 quotation marks (\"\").\n " +
   "If select from SmartTag editor, the low level will by the value of tag is selected." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string OffPeakHourRate { get; set; }

  /// <summary>
  /// Gets or sets standard hour rate.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Enter standard hour rate. The value will be written between 2 quotation marks (\"\").\n " +
   "If select from SmartTag editor, the low level will by the value of tag is selected." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string StandardHourRate { get; set; }

  /// <summary>
  /// Gets or sets peak hour rate.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Enter peak hour rate. The value will be written between 2 quotation marks (\"\").\n " +
   "If select from SmartTag editor, the low level will by the value of tag is selected." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string PeakHourRate { get; set; }

  /// <summary>
  /// Gets or sets last price tag name collection.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Last price tag name collection." )]
  [Editor( typeof( ThreePriceCalculatorSettingsEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string LastPriceTagNameCollection { get; set; } = string.Empty;

  /// <summary>
  /// Gets or sets power settings.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Power settings." )]
  public PowerSettings PowerSettings { get; set; } = new PowerSettings( );

  /// <summary>
  /// Gets or sets number of decimal places.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Number of decimal places." )]
  public int DecimalPlaces { get; set; } = 3;

  #endregion

  #region Methods
  private void Driver_ConstructionCompleted( )
  {
   ITag powerTag = driver.GetTagByName( PowerTagName );
   ITag currentPriceTag = driver.GetTagByName( this.CurrentPriceTagName );

   // If either tag is missing, no Statist is created and the component does nothing.
   if( powerTag == null || currentPriceTag == null ) return;

   currentPrice = new DataWrapper( currentPriceTag );

   // Init mapping rate.
   mappingRate = new Dictionary<TimeLevel, DataTool>( )
   {
    [ TimeLevel.OffPreakHour ] = new DataTool( driver, OffPeakHourRate ),
    [ TimeLevel.StandardHour ] = new DataTool( driver, StandardHourRate ),
    [ TimeLevel.PeakHour ] = new DataTool( driver, PeakHourRate )
   };

   // Init data base.
   double.TryParse( currentPrice.Value, out double initValue );

   // The history list is built before the Statist starts, so a Reset can shift it from the first
   // period. The start value is the current price tag's text, or 0 when that text does not parse.
   Deserialization( );

   Settings settings = new Settings( )
   {
    Tag = powerTag,
    SamplingTime = PowerSettings.SamplingTime,
    TimeUnit = PowerSettings.TimeUnit,
    LowThreshold = 0.0,
    HighThreshold = PowerSettings.Capacity
   };
   Statist statist = new Statist( settings, initValue );
   statist.Changing += BeginUpdate;
   statist.ValueChanged += UpdateValue;
   statist.Reset += ResetValue;
   statist.Start( );

  }

  private void BeginUpdate( object sender, ChangingEventArgs e )
  {
   Statist statist = sender as Statist;
   if( statist != null )
   {
    // GetTimeLevel must return one of the three keys set in Driver_ConstructionCompleted, or the
    // indexer throws KeyNotFoundException. A rate that does not parse becomes 0, which gives a
    // gain of 0.
    TimeLevel timeLevel = e.TimeStamp.GetTimeLevel( );
    double.TryParse( this.mappingRate[ timeLevel ].Value, out double rate );
    // The int casts apply to the unit enums, and the double rate keeps the result fractional. With
    // hypothetical casts of 1000 and 1 and a rate of 0.2, the gain is 200.
    statist.Gain = ( int ) PowerSettings.PowerUnit * rate / ( int ) PowerSettings.EnergyUnit;
   }
  }

  private void UpdateValue( object sender, ValueChangedEventArgs e )
  {
   // The "N" format uses the current culture's group separator, so 1234.5 with 3 decimal places
   // gives "1,234.500" under en-US. Each history wrapper is then refreshed through its
   // parameterless Update.
   currentPrice.Update( e.NewRecord.Integral.ToString( $"N{DecimalPlaces}" ) );
   if( lastPriceCollection == null ) return;
   foreach ( var item in lastPriceCollection )
    item.Update( );
  }

  private void ResetValue( object sender, ResetEventArgs e )
  {
   currentPrice.Update( "0" );
   // After the current price is cleared to "0", a null or empty history needs no shifting.
   if( lastPriceCollection == null || lastPriceCollection.Count == 0 ) return;
   int Length = lastPriceCollection.Count;
   // The loop runs from the end down to index 1, so each slot copies its neighbour's value before
   // that neighbour is overwritten, and the oldest value drops off. With values [5, 4, 3] the loop
   // gives [5, 5, 4], and slot 0 then takes the closed period's total.
   for( int i = Length - 1 ; i > 0 ; i-- )
   {
    string LastValue = lastPriceCollection[ i - 1 ].Value;
    lastPriceCollection[ i ].Update( LastValue );
   }
   lastPriceCollection[ 0 ].Update( e.Record.Integral.ToString( $"N{DecimalPlaces}" ) );
  }

  private void Deserialization( )
  {
   // An empty name list creates no list and leaves lastPriceCollection null.
   if( string.IsNullOrEmpty( LastPriceTagNameCollection ) ) return;
   string[ ] TagNameCollection = this.LastPriceTagNameCollection.Split( '|' );

   int Length = TagNameCollection.Length;
   if( Length == 0 ) return;
   // A new list replaces any earlier one, so repeated setup does not append duplicates.
   lastPriceCollection = new List<DataWrapper>( );
   for( int i = 0 ; i < Length ; i++ )
   {
    string TagName = TagNameCollection[ i ];
    // Empty names and names the driver cannot resolve are skipped, so the list can hold fewer
    // wrappers than names, or none. The leading '|' written by the settings form produces one such
    // empty name.
    if( string.IsNullOrEmpty( TagName ) ) continue;
    ITag tag = driver.GetTagByName( TagName );
    if( tag == null ) continue;
    DataWrapper dataWrapper = new DataWrapper( tag );
    lastPriceCollection.Add( dataWrapper );
   }
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
  protected override void Dispose( bool disposing )
  {
   if( disposing && ( components != null ) )
   {
    components.Dispose( );
   }
   base.Dispose( disposing );
  }

  private void InitializeComponent( )
  {
   components = new System.ComponentModel.Container( );
  }

  #endregion

 }

 #region PriceCalculatorSettingsEditor
 /// <summary>
 /// A design-time editor for LastPriceTagNameCollection. It opens the settings form on the current
 /// string and returns the edited string.
 /// </summary>
 public class ThreePriceCalculatorSettingsEditor : QUADANIX.ToolExtensions.PropertyEditor.PropertyEditorBase
 {

  #region Fields
  /// <summary>
  /// Keeps the form created in GetEditControl so that GetEditedValue can read its result.
  /// </summary>
  private frmThreePriceCalculatorSettings control;
  #endregion

  #region Methods
  protected override System.Windows.Forms.Control GetEditControl( string PropertyName, object CurrentValue )
  {
   control = new frmThreePriceCalculatorSettings( )
   {
    DataSerialization = ( string ) CurrentValue
   };
   return control;
  }

  protected override object GetEditedValue( System.Windows.Forms.Control EditControl, string PropertyName, object OldValue )
  {
   // Without a form, or when the user cancelled, the property keeps its previous value.
   if( control == null ) return OldValue;
   if( control.IsCanceled ) return OldValue;
   return control.DataSerialization;
  }

  #endregion

 }
 #endregion

}
