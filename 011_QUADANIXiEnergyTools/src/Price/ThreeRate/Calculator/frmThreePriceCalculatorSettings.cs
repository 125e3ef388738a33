/*
 * Edits an ordered list of tag names that is held as one '|'-separated string. The host sets
 * DataSerialization before showing the form. Load splits that string into list rows, the buttons
 * add, remove and reorder rows, and OK joins the rows back into DataSerialization. OK and Cancel
 * only hide the form and set IsCanceled, so the caller reads both properties after the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QUADANIX.iEnergyTools.Price.ThreeRate.Calculator
{
 public partial class frmThreePriceCalculatorSettings : Form
 {

  #region Fields
  private System.ComponentModel.IContainer components = null;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes new instance.
  /// </summary>
  public frmThreePriceCalculatorSettings( )
  {
   InitializeComponent( );
   this.Load += new EventHandler( FrmAdderSettings_Load );
   this.btnAdd.Click += new EventHandler( BtnAdd_Click );
   this.btnRemove.Click += new EventHandler( BtnRemove_Click );
   this.btnUp.Click += new EventHandler( BtnUp_Click );
   this.btnDown.Click += new EventHandler( BtnDown_Click );
   this.btnOK.Click += new EventHandler( BtnOK_Click );
   this.btnCancel.Click += new EventHandler( BtnCancel_Click );
   InitToolTip( );
  }

  #endregion

  #region Properties
  /// <summary>
  /// Gets or sets the current state of form.
  /// </summary>
  public bool IsCanceled { get; set; }

  /// <summary>
  /// Gets or sets data serialization that will be had deserialization when initializing form.
  /// </summary>
  public string DataSerialization { get; set; } = "";
  #endregion

  #region Methods
  /// <summary>
  /// Init ToolTip control.
  /// </summary>
  private void InitToolTip( )
  {
   ToolTip toolTip = new ToolTip( )
   {
    ToolTipTitle = "Help",
    ToolTipIcon = ToolTipIcon.Info,
    IsBalloon = true,
    AutoPopDelay = 10000,
    InitialDelay = 1000
   };
   toolTip.SetToolTip( this.smtSelectTagName, $"Select the last energy tag name." );
   toolTip.SetToolTip( this.lstvPriceSettings, $"List of last energy tag." );

  }

  private void FrmAdderSettings_Load( object sender, EventArgs e )
  {
   this.lstvPriceSettings.Items.Clear( );
   // An empty string leaves the list empty. Empty pieces are skipped, so the leading '|' written
   // by OK does no harm: "|A|B" splits into "", "A" and "B", and loads A then B.
   if( DataSerialization == "" ) return;
   string[ ] TagNameCollection = DataSerialization.Split( '|' );

   int Length = TagNameCollection.Length;
   if( Length == 0 ) return;

   for( int i = 0 ; i < Length ; i++ )
   {
    string TagName = TagNameCollection[ i ];
    if( string.IsNullOrEmpty( TagName ) ) continue;
    this.lstvPriceSettings.Items.Add( TagName );
   }
  }

  private void BtnAdd_Click( object sender, EventArgs e )
  {
   string s = this.smtSelectTagName.TagName;
   // Nothing is added when no tag is chosen. A name already in the list is refused with a warning,
   // so every name appears only once.
   if( string.IsNullOrEmpty( s ) ) return;

   foreach ( ListViewItem item in this.lstvPriceSettings.Items )
   {
    if( item.SubItems[ 0 ].Text == s )
    {
     MessageBox.Show( $"Tag '{s}' has been selected. Please choose another tag", "QUADANIX", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
     return;
    }
   }

   this.lstvPriceSettings.Items.Add( s );

  }

  private void BtnRemove_Click( object sender, EventArgs e )
  {
   if( this.lstvPriceSettings.SelectedItems.Count <= 0 ) return;
   foreach ( ListViewItem item in this.lstvPriceSettings.SelectedItems )
    this.lstvPriceSettings.Items.Remove( item );
  }

  private void BtnUp_Click( object sender, EventArgs e )
  {
   if( this.lstvPriceSettings.SelectedItems.Count <= 0 ) return;
   ListViewItem lvi = this.lstvPriceSettings.SelectedItems[ 0 ];
   int Index = lvi.Index;
   // The first row cannot move up. Any other row is taken out and put back one place higher, so
   // index 2 becomes index 1.
   if( Index > 0 )
   {
    this.lstvPriceSettings.Items.RemoveAt( Index );
    this.lstvPriceSettings.Items.Insert( Index - 1, lvi );
   }
  }

  private void BtnDown_Click( object sender, EventArgs e )
  {
   if( this.lstvPriceSettings.SelectedItems.Count <= 0 ) return;
   ListViewItem lvi = this.lstvPriceSettings.SelectedItems[ 0 ];
   int Index = lvi.Index;
   // The last row cannot move down. Any other row moves one place lower in the same way.
   if( Index < this.lstvPriceSettings.Items.Count - 1 )
   {
    this.lstvPriceSettings.Items.RemoveAt( Index );
    this.lstvPriceSettings.Items.Insert( Index + 1, lvi );
   }
  }

  private void BtnOK_Click( object sender, EventArgs e )
  {
   // Each row adds a '|' before its name, so rows A and B give "|A|B" and no rows give an empty
   // string. Row order is kept.
   this.DataSerialization = string.Empty;
   foreach ( ListViewItem item in this.lstvPriceSettings.Items )
   {
    string d = $"|{item.SubItems[ 0 ].Text}";
    DataSerialization += d;
   }
   this.IsCanceled = false;
   this.Hide( );
  }

  private void BtnCancel_Click( object sender, EventArgs e )
  {
   // Cancel leaves DataSerialization as it was loaded, and the editor then keeps the old property
   // value.
   this.IsCanceled = true;
   this.Hide( );
  }

  #endregion

 }
}
