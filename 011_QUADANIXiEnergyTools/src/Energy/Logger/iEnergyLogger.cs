#region Using Directives

using System;
using System.ComponentModel;

using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.iEnergyTools.Power;

using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;

#endregion

namespace QUADANIX.iEnergyTools.Energy.Logger
{
 /// <summary>
 /// This object represent a statist and log object based on power time series.
 /// </summary>
 public class iEnergyLogger : Component
 {
  #region Fields
  private System.ComponentModel.IContainer components = null;
  private iDriver driver;
  private QUADANIX.iEnergyTools.Power.PowerLogConnector connector;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes new instance.
  /// </summary>
  public iEnergyLogger( )
  {
   InitializeComponent( );
  }

  /// <summary>
  /// Initializes new instance.
  /// </summary>
  /// <param name="container"> An input container must be a <see cref="System.ComponentModel.IComponent"/> Interface. </param>
  public iEnergyLogger( IContainer container )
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
    if( driver != null )
     driver.ConstructionCompleted -= Driver_ConstructionCompleted;
    driver = value;
    if( driver != null )
     driver.ConstructionCompleted += Driver_ConstructionCompleted;

   }
  }

  /// <summary>
  /// Gets or sets current power tag name.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Current power tag name." )]
  [Editor( typeof( SmartTagEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  public string PowerTagName { get; set; }

  /// <summary>
  /// Gets ot sets the direction of power data.
  /// </summary>
  [Category( "QUADANIX - Database Settings" )]
  [Description( "Choose the direction of energy data." )]
  public Direction Direction { get; set; }

  /// <summary>
  /// Gets or sets power settings.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Energy settings." )]
  public PowerSettings PowerSettings { get; set; } = new PowerSettings( );

  /// <summary>
  /// Gets or sets number of decimal places.
  /// </summary>
  [Category( "QUADANIX - Data Settings" )]
  [Description( "Number of decimal places." )]
  public int DecimalPlaces { get; set; } = 3;

  /// <summary>
  /// Gets or sets settings in database.
  /// </summary>
  [Category( "QUADANIX - Database Settings" )]
  [Description( "Settings of database." )]
  [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
  public DatabaseSettings DatabaseLog { get; set; } = new DatabaseSettings( )
  {
   ServerName = "localhost",
   UserID = "root",
   Password = "<db-password>",
   DatabaseName = "quadanix",
   TableName = "power_log"
  };

  /// <summary>
  /// Gets or sets state of log only when reset.
  /// </summary>
  [Category( "QUADANIX - Database Settings" )]
  [Description( "Log only reset." )]
  public bool LogOnlyReset { get; set; } = true;

  /// <summary>
  /// Gets or sets the name of device.
  /// </summary>
  [Category( "QUADANIX - Database Settings" )]
  [Description( "Name of device." )]
  public string DeviceName { get; set; } = "Device";

  /// <summary>
  /// Gets or sets the name of group.
  /// </summary>
  [Category( "QUADANIX - Database Settings" )]
  [Description( "Name of power group." )]
  public string GroupName { get; set; } = "Group";

  #endregion

  #region Methods
  /// <summary>
  /// Runs once the driver has built its tags. Without the power tag, no connector or statist is
  /// created.
  /// </summary>
  private void Driver_ConstructionCompleted( )
  {
   ITag powerTag = driver.GetTagByName( PowerTagName );

   if( powerTag == null ) return;

   // Init data base.
   connector = new PowerLogConnector( this.DatabaseLog );

   // Init statist.
   Settings settings = new Settings( )
   {
    Tag = powerTag,
    SamplingTime = PowerSettings.SamplingTime,
    TimeUnit = PowerSettings.TimeUnit,
    LowThreshold = -PowerSettings.Capacity,
    HighThreshold = PowerSettings.Capacity
   };

   // GetInitValue uses the connector, so the connector must be created first.
   Statist statist = new Statist( settings, GetInitValue( ) );
   statist.Name = DeviceName;
   // The casts make this a double division; integer division would truncate ratios below 1 to 0.
   // The power and energy unit values give the scale factor.
   statist.Gain = ( double ) ( int ) PowerSettings.PowerUnit / ( int ) PowerSettings.EnergyUnit;

   // Only one event is subscribed: either each period's total is written on reset, or the running
   // total is written on every change.
   if( LogOnlyReset ) statist.Reset += UpdateWhenReset;
   else statist.ValueChanged += UpdateWhenChanged;

   statist.Start( );

  }

  /// <summary>
  /// Get the beginning value.
  /// </summary>
  /// <returns></returns>
  private double GetInitValue( )
  {
   // Create database.
   if( !connector.CreateDatabaseIfNotExists( ) ) return 0.0;

   // Create table.
   if( !connector.CreateTableIfNotExists( ) ) return 0.0;

   // Get value.
   DateTime now = DateTime.Now;

   // Resumes from the energy already stored for the current time-unit period, matched by tag,
   // device, group and direction. If the database or table cannot be created, it returns 0.
   return connector.GetValue( new PowerField
   {
    StartTime = now.GetStartWithTimeUnit( PowerSettings.TimeUnit ),
    EndTime = now.GetEndWithTimeUnit( PowerSettings.TimeUnit ),
    DeviceTagName = PowerTagName,
    DeviceName = DeviceName,
    GroupName = GroupName,
    Direction = Direction,
    DataType = PowerDataType.Energy,
    TimeUnit = PowerSettings.TimeUnit
   } );

  }

  /// <summary>
  /// Update database when value changed.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void UpdateWhenChanged( object sender, ValueChangedEventArgs e )
  {
   // Create database.
   if( !connector.CreateDatabaseIfNotExists( ) ) return;

   // Create table.
   if( !connector.CreateTableIfNotExists( ) ) return;

   // Update data filed.
   connector.UpdateDataFiled( new PowerField( )
   {
    StartTime = e.StartTime,
    EndTime = e.EndTime,
    DeviceTagName = PowerTagName,
    DeviceName = DeviceName,
    GroupName = GroupName,
    Value = Math.Round( e.NewRecord.Integral, DecimalPlaces ),
    Direction = Direction,
    DataType = PowerDataType.Energy,
    TimeUnit = PowerSettings.TimeUnit
   } );
  }

  /// <summary>
  /// Update database when reset.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void UpdateWhenReset( object sender, ResetEventArgs e )
  {
   // Create database.
   if( !connector.CreateDatabaseIfNotExists( ) ) return;

   // Create table.
   if( !connector.CreateTableIfNotExists( ) ) return;

   // Update data filed.
   connector.UpdateDataFiled( new PowerField( )
   {
    StartTime = e.StartTime,
    EndTime = e.EndTime,
    DeviceTagName = PowerTagName,
    DeviceName = DeviceName,
    GroupName = GroupName,
    Value = Math.Round( e.Record.Integral, DecimalPlaces ),
    Direction = Direction,
    DataType = PowerDataType.Energy,
    TimeUnit = PowerSettings.TimeUnit
   } );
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
}
