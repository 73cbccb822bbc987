using System ; 
using System.Drawing ; 
using System.Windows.Forms ; 
using System.ComponentModel ; 
using System.ComponentModel.Design ; 
using System.ComponentModel.Design.Serialization ; 

using SymbolFactoryNetEngine ; 
using NetToolKit ;

namespace SymbolFactoryDotNet
{
  [DesignerAttribute(typeof(PropertyDesigner))]
  [ToolboxBitmap(typeof(StandardControl), "CutawayCtrl.bmp")]
  public class CutawayControl : UserControl, System.ICloneable, System.IDisposable, System.ComponentModel.ISupportInitialize
  {
    /// <summary>
    /// The cutaway holds all drawing state. Every property reads and writes through it, and the
    /// getters fall back to DefaultValues when it is null.
    /// </summary>
    internal Cutaway cutaway ;
    /// <summary>
    /// This config is shared by all instances. It is replaced by GetConfig on each read, with an
    /// empty config when the file cannot be read.
    /// </summary>
    internal static SymbolConfig config ;
    private CutawayBandCollection _bandCollection ;
    private double _band1BreakPoint ;
    private double _band2BreakPoint ;
    private double _band3BreakPoint ;
    private double _band4BreakPoint ;
    private int _band1IntBreakPoint ;
    private int _band2IntBreakPoint ;
    private int _band3IntBreakPoint ;
    private int _band4IntBreakPoint ;
    private System.Drawing.Color _band1Color ;
    private System.Drawing.Color _band2Color ;
    private System.Drawing.Color _band3Color ;
    private System.Drawing.Color _band4Color ;
    private System.Drawing.Color _band5Color ;
    private CutawayBandStyleOptions _band1Style ;
    private CutawayBandStyleOptions _band2Style ;
    private CutawayBandStyleOptions _band3Style ;
    private CutawayBandStyleOptions _band4Style ;
    private CutawayBandStyleOptions _band5Style ;
    private bool _discreteValue1 ;
    private bool _discreteValue2 ;
    private bool _discreteValue3 ;
    private bool _discreteValue4 ;
    private bool _discreteValue5 ;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null ;
    private DefaultValues defaultValues = new DefaultValues () ;
    /// <summary>
    /// This flag is true between BeginInit and EndInit. While it is set, band setters buffer their
    /// values and Paint does nothing.
    /// </summary>
    private bool _Initializing = false ;
    private long visibleAnimationMode = 0 ;
    public CutawayControl ()
    {
      InitializeComponent () ;
      cutaway = new Cutaway () ;
      // The control starts with seven bands. Band getters and bounds checks use this count until
      // BeginInit sets it to 0.
      cutaway.BandCount = 7 ;
      // The cutaway calls back through this delegate when it needs a repaint, for example on blink
      // ticks. Dispose removes it again.
      cutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate (RedrawSymbol) ;
      // Config must be read before the values are applied. The apply step reads the static config
      // directly.
      GetConfig () ;
      SetConfigValues () ;
    }
    /// <summary> 
    /// Read/Write property that sets the animation mode of the control
    /// </summary>
    [DescriptionAttribute("Read/Write property that sets the animation mode of the control")]
    [Bindable(false)]
    [Browsable(true)]
    [CategoryAttribute("Animation")]
    [DefaultValueAttribute(AnimationModeOptions.None)]
    [CLSCompliant(false)]
    public AnimationModeOptions AnimationMode
    {
      get
      {
        return cutaway != null ? cutaway.AnimationMode : AnimationModeOptions.None ;
      }
      set
      {
        if (this.cutaway == null)
        {
          return ;
        }
        if (value == this.cutaway.AnimationMode)
        {
          return ;
        }
        
        // The old mode is captured before the value is rewritten, so the designer receives the
        // true previous value even when the incoming value was replaced or clamped.
        long lastNotifyValue = (int) this.cutaway.AnimationMode ;

        // Set the animation mode according to the current mode in
        // visible animation mode.
        if (value != AnimationModeOptions.None)
        {
          // When the config-driven VisibleAnimationMode is analog, discrete or integer-analog
          // fill, any request for an animated mode is replaced by that mode. Only a request for
          // AnimationModeNoAnimation gets through unchanged.
          if (this.cutaway.VisibleAnimationMode == (int) AnimationModeOptions.AnalogColorFill ||
            this.cutaway.VisibleAnimationMode == (int) AnimationModeOptions.DiscreteColorFill ||
            this.cutaway.VisibleAnimationMode == (int) AnimationModeOptions.AnalogIntegerColorFill)
          {
            value = (AnimationModeOptions) this.cutaway.VisibleAnimationMode ;
          }
        }
        // Set the animation mode in cutaway object.
        this.cutaway.AnimationMode = (AnimationModeOptions) ((short) NetMisc.NetClamp ((int) value, ((int) AnimationModeOptions.None), (int) AnimationModeOptions.AnalogIntegerColorFill )) ;
        this.cutaway.SetModifiedFlag () ;

        // Notify the container if the property is properly sited
        this.NotifyContainerChanged ("AnimationMode", lastNotifyValue, (int) this.cutaway.AnimationMode) ;
        // Redraw the control if the control is visible
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band1 breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [BrowsableAttribute (false)]
    [DefaultValueAttribute (90)]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the band1 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    public double Band1Breakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandBreakpoint (0) : defaultValues.DefaultBand1BreakPoint ;
      }
      set
      {
        // While ISupportInitialize is active, the value is kept in a backing field instead of the
        // cutaway, and nothing is notified or redrawn.
        if (this._Initializing)
        {
          this._band1BreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        // An equal value returns early, so the designer never records a change that did not
        // happen.
        if (value == cutaway.GetBandBreakpoint (0))
        {
          return ;
        }
        
        double lastNotifyValue = cutaway.GetBandBreakpoint (0) ;
        // The designer is notified only when SetBandBreakpoint reports a real change. An index
        // outside BandCount, which is 0 right after BeginInit, makes the helper return false and
        // suppresses the notification.
        if (SetBandBreakpoint (0, value))
        {
          NotifyContainerChanged ("Band1Breakpoint", lastNotifyValue, cutaway.GetBandBreakpoint (0)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band2 breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [BrowsableAttribute (false)]
    [DefaultValueAttribute(80)]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the band2 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    public double Band2Breakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandBreakpoint (1) : defaultValues.DefaultBand2BreakPoint ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band2BreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandBreakpoint (1))
        {
          return ;
        }
        
        double lastNotifyValue = cutaway.GetBandBreakpoint (1) ;
        if (SetBandBreakpoint (1, value))
        {
          NotifyContainerChanged ("Band2Breakpoint", lastNotifyValue, cutaway.GetBandBreakpoint (1)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band3 breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the band3 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    [DefaultValueAttribute(70), BrowsableAttribute (false)]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    public double Band3Breakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandBreakpoint (2) : defaultValues.DefaultBand3BreakPoint ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band3BreakPoint = value ;
          return ;
        }
        if (this.cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandBreakpoint (2))
        {
          return ;
        }

        double lastNotifyValue = this.cutaway.GetBandBreakpoint (2) ;
        if (SetBandBreakpoint (2, value))
        {
          NotifyContainerChanged ("Band3Breakpoint", lastNotifyValue, this.cutaway.GetBandBreakpoint (2)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band4 breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [Bindable (false)]
    [DefaultValueAttribute(50)]
    [BrowsableAttribute (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the band4 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    public double Band4Breakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandBreakpoint (3) : defaultValues.DefaultBand4BreakPoint ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band4BreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandBreakpoint (3))
        {
          return ;
        }
        
        double lastNotifyValue = cutaway.GetBandBreakpoint (3) ;
        if (SetBandBreakpoint (3, value))
        {
          NotifyContainerChanged ("Band4Breakpoint", lastNotifyValue, cutaway.GetBandBreakpoint (3)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write CutawayBandCollection that stores band information
    /// </summary>
    [DefaultValueAttribute(null)]
    [CLSCompliant(false)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [NotifyParentProperty (true)]
    public CutawayBandCollection BandsCollection 
    {
      get
      {
        return cutaway != null ? cutaway.GetBands () : null ;
      }
      set
      {
        // During initialization the collection is only held in _bandCollection. Outside
        // initialization it replaces the cutaway's bands, and the designer is notified under the
        // name "BandCollection".
        if (this._Initializing)
        {
          this._bandCollection = value ;
          return ;
        }
        if (cutaway != null)
        {
          CutawayBandCollection lastNotifyValue = cutaway.GetBands () ;
          cutaway.SetBands (value) ;
          cutaway.SetModifiedFlag () ;
          this.NotifyContainerChanged ("BandCollection", lastNotifyValue, cutaway.GetBands ()) ;
          this.InvalidateEx () ;
        }
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBand1Color ()
    {
      // Reset is ignored during initialization, like the setters. Otherwise it restores the band-1
      // default through the same notify path as a normal set.
      if (this._Initializing)
      {
        return ;
      }
      this.SetBandColorAndNotify (0, defaultValues.DefaultBand1Color) ;
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the color of the animation band1 when AnimationMode 
    /// is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill 
    /// </summary>
    [Bindable (false)]
    [DescriptionAttribute ("Read/Write property that retrieves/sets the color of the animation band1 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    public Color Band1Color
    {
      get
      {
        // The getter falls back to the default colour when there is no cutaway or when band 0 does
        // not exist, for example while BandCount is 0.
        if (this.cutaway != null)
        {
          CutawayBands band = this.cutaway.GetBand (0) ;
          if (band != null)
            return band.BandColor ;
        }
        return defaultValues.DefaultBand1Color ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band1Color = value ;
          return ;
        }
        // Validation, change detection, notification and redraw all happen in
        // SetBandColorAndNotify, so this setter only routes the index.
        this.SetBandColorAndNotify (0, value) ;
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBand2Color ()
    {
      if (this._Initializing)
      {
        return ;
      }
      this.SetBandColorAndNotify (1, defaultValues.DefaultBand2Color) ;
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the color of the animation band2 when AnimationMode 
    /// is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill 
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the color of the animation band2 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [Browsable (false)]
    public Color Band2Color
    {
      get
      {
        if (this.cutaway != null)
        {
          CutawayBands band = this.cutaway.GetBand (1) ;
          if (band != null)
            return band.BandColor ;
        }
        return defaultValues.DefaultBand2Color ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band2Color = value ;
          return ;
        }
        this.SetBandColorAndNotify (1, value) ;
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBand3Color ()
    {
      if (this._Initializing)
      {
        return ;
      }
      this.SetBandColorAndNotify (2, defaultValues.DefaultBand3Color) ;
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the color of the animation band3 when AnimationMode 
    /// is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill 
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the color of the animation band3 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
    [Bindable (false)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    public Color Band3Color
    {
      get
      {
        if (this.cutaway != null)
        {
          CutawayBands band = this.cutaway.GetBand (2) ;
          if (band != null)
            return band.BandColor ;
        }
        return defaultValues.DefaultBand3Color ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band3Color = value ;
          return ;
        }
        this.SetBandColorAndNotify (2, value) ;
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBand4Color ()
    {
      if (this._Initializing)
      {
        return ;
      }
      this.SetBandColorAndNotify(3, defaultValues.DefaultBand4Color);
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the color of the animation band4 when AnimationMode 
    /// is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill 
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the color of the animation band4 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
    [Bindable (false)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    public Color Band4Color
    {
      get
      {
        if (this.cutaway != null)
        {
          CutawayBands band = this.cutaway.GetBand (3) ;
          if (band != null)
            return band.BandColor ;
        }
        return defaultValues.DefaultBand4Color ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band4Color = value ;
          return ;
        }
        this.SetBandColorAndNotify (3, value) ;
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBand5Color ()
    {
      if (this._Initializing)
      {
        return ;
      }
      this.SetBandColorAndNotify (4, defaultValues.DefaultBand5Color) ;
    }
    /// <summary>
    /// Sets/Gets Band5 color
    /// </summary>
    [Bindable (false)]
    [Browsable (false)]
    [DescriptionAttribute ("Sets/Gets Band5 color")]
    [CategoryAttribute ("Animation")]
    public Color Band5Color
    {
      get
      {
        if (this.cutaway != null)
        {
          CutawayBands band = this.cutaway.GetBand (4) ;
          if (band != null)
            return band.BandColor ;
        }
        return defaultValues.DefaultBand5Color ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band5Color = value ;
          return ;
        }
        this.SetBandColorAndNotify (4, value) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band1 integer breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [Browsable (false)]
    [DefaultValueAttribute(90)]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the band1 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    public int Band1IntBreakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandIntBreakpoint (0) : defaultValues.DefaultBand1IntBreakPoint ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band1IntBreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        // Integer breakpoints are kept apart from the double breakpoints and are used by
        // integer-analog fill. Changing one does not affect the other.
        if (value == cutaway.GetBandIntBreakpoint (0))
        {
          return ;
        }

        int lastNotifyValue = cutaway.GetBandIntBreakpoint (0) ;
        if (SetBandIntBreakpoint (0, value))
        {
          NotifyContainerChanged ("Band1IntBreakpoint", lastNotifyValue, cutaway.GetBandIntBreakpoint (0)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band2 integer breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the band2 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(80)]
    [Bindable (false)]
    [Browsable (false)]
    public int Band2IntBreakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandIntBreakpoint (1) : defaultValues.DefaultBand2IntBreakPoint ;
      }
      set
      {
        if (_Initializing)
        {
          _band2IntBreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandIntBreakpoint (1))
        {
          return ;
        }

        int lastNotifyValue = cutaway.GetBandIntBreakpoint (1) ;
        if (SetBandIntBreakpoint (1, value))
        {
          NotifyContainerChanged ("Band2IntBreakpoint", lastNotifyValue, cutaway.GetBandIntBreakpoint (1)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band3 integer breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the band3 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(70)]
    [Bindable (false)]
    [Browsable (false)]
    public int Band3IntBreakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandIntBreakpoint (2) : defaultValues.DefaultBand3IntBreakPoint ;
      }
      set
      {
        if (_Initializing)
        {
          _band3IntBreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandIntBreakpoint (2))
        {
          return ;
        }
        int lastNotifyValue = cutaway.GetBandIntBreakpoint (2) ;
        if (SetBandIntBreakpoint (2, value))
        {
          NotifyContainerChanged ("Band3IntBreakpoint", lastNotifyValue, cutaway.GetBandIntBreakpoint (2)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the band4 integer breakpoint at which the control changes its
    /// appearance from one animation band setting to another when the AnimationMode 
    /// property is set to AnimationModeAnalogFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the band4 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
    [DefaultValueAttribute(50)]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [Browsable (false)]
    public int Band4IntBreakpoint
    {
      get
      {
        return cutaway != null ? cutaway.GetBandIntBreakpoint (3) : defaultValues.DefaultBand4IntBreakPoint ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band4IntBreakPoint = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetBandIntBreakpoint (3))
        {
          return ;
        }
        int lastNotifyValue = cutaway.GetBandIntBreakpoint (3) ;
        if (SetBandIntBreakpoint (3, value))
        {
          NotifyContainerChanged ("Band4IntBreakpoint", lastNotifyValue, cutaway.GetBandIntBreakpoint (3)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the style of the control's appearance in band1 when the AnimationMode 
    /// property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
    /// </summary>
    [DefaultValueAttribute(CutawayBandStyleOptions.BandBlink)]
    [Bindable (false)]
    [Browsable (false)]
    [CLSCompliant (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the style of the control's appearance in band1 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
    public CutawayBandStyleOptions Band1Style
    {
      get
      {
        return cutaway != null ? (CutawayBandStyleOptions) cutaway.GetBandStyle (0) : defaultValues.DefaultBand1Style ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band1Style = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        // The enum is compared as int against the stored short style, and the value is passed on
        // as short. Styles outside the short range would be truncated.
        if ((int) value == cutaway.GetBandStyle (0))
        {
          return ;
        }
        
        int lastNotifyValue = cutaway.GetBandStyle (0) ;
        if (SetBandStyle (0, (short) value))
        {
          NotifyContainerChanged ("Band1Style", lastNotifyValue, cutaway.GetBandStyle (0)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the style of the control's appearance in band2 when the AnimationMode 
    /// property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the style of the control's appearance in band2 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(CutawayBandStyleOptions.BandChangeColor)]
    [CLSCompliant (false)]
    [Bindable (false)]
    [Browsable (false)]
    public CutawayBandStyleOptions Band2Style
    {
      get
      {
        return cutaway != null ? (CutawayBandStyleOptions) cutaway.GetBandStyle (1) : defaultValues.DefaultBand2Style ;
      }
      set
      {
        if (_Initializing)
        {
          _band2Style = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if ((int) value == cutaway.GetBandStyle (1))
        {
          return ;
        }
        
        int lastNotifyValue = cutaway.GetBandStyle (1) ;
        if (SetBandStyle (1, (short) value))
        {
          NotifyContainerChanged ("Band2Style", lastNotifyValue, cutaway.GetBandStyle (1)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the style of the control's appearance in band3 when the AnimationMode 
    /// property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
    /// </summary>
    [DefaultValueAttribute(CutawayBandStyleOptions.BandOriginalColor)]
    [Bindable (false)]
    [Browsable (false)]
    [CLSCompliant (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the style of the control's appearance in band3 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
    public CutawayBandStyleOptions Band3Style
    {
      get
      {
        return cutaway != null ? (CutawayBandStyleOptions) cutaway.GetBandStyle (2) : defaultValues.DefaultBand3Style ;
      }
      set
      {
        if (_Initializing)
        {
          _band3Style = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if ((int) value == cutaway.GetBandStyle (2))
        {
          return ;
        }
        int lastNotifyValue = cutaway.GetBandStyle (2) ;
        if (SetBandStyle (2, (short) value))
        {
          NotifyContainerChanged ("Band3Style", lastNotifyValue, cutaway.GetBandStyle (2)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the style of the control's appearance in band4 when the AnimationMode 
    /// property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieve/set the style of the control's appearance in band4 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
    [DefaultValueAttribute(CutawayBandStyleOptions.BandChangeColor)]
    [Bindable (false)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    [CLSCompliant (false)]
    public CutawayBandStyleOptions Band4Style
    {
      get
      {
        return cutaway != null ? (CutawayBandStyleOptions) cutaway.GetBandStyle (3) : defaultValues.DefaultBand4Style ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band4Style = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if ((int) value == cutaway.GetBandStyle (3))
        {
          return ;
        }
        
        int lastNotifyValue = cutaway.GetBandStyle (3) ;
        if (SetBandStyle (3, (short) value))
        {
          NotifyContainerChanged ("Band4Style", lastNotifyValue, cutaway.GetBandStyle (3)) ;
        }
      }
    }
    /// <summary>
    /// Sets/Gets band5 style of animation
    /// </summary>
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Sets/Gets band5 style of animation")]
    [Bindable (false)]
    [Browsable (false)]
    [CLSCompliant (false)]
    [DefaultValueAttribute(CutawayBandStyleOptions.BandBlink)]
    public CutawayBandStyleOptions Band5Style
    {
      get
      {
        return cutaway != null ? (CutawayBandStyleOptions) cutaway.GetBandStyle (4) : defaultValues.DefaultBand5Style ;
      }
      set
      {
        if (this._Initializing)
        {
          this._band5Style = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if ((int) value == cutaway.GetBandStyle (4))
        {
          return ;
        }
        
        int lastNotifyValue = cutaway.GetBandStyle (4) ;
        if (SetBandStyle (4, (short) value))
        {
          NotifyContainerChanged ("Band5Style", lastNotifyValue, cutaway.GetBandStyle (4)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the number of bands of analog or discrete animation when 
    /// the AnimationMode property is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill.
    /// </summary>
    [Bindable (false)]
    [DefaultValueAttribute((short) 7)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieves/sets the number of bands of analog or discrete animation when the AnimationMode property is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill.")]
    public short BandCount
    {
      get
      {
        return cutaway != null ? cutaway.BandCount : defaultValues.DefaultBandCount ;
      }
      // The setter does nothing. Band count is fixed by the constructor (7) and by BeginInit (0),
      // so assignments, including the one in CopyProperties, have no effect.
      set
      {
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    private void ResetBlinkColor ()
    {
      // Reset goes through the public setter, so it notifies and redraws like any other change.
      this.BlinkColor = defaultValues.DefaultBlinkColor ;
    }
    /// <summary>
    /// Sets/Gets Blink color
    /// </summary>
    [DescriptionAttribute ("Sets/Gets Blink color")]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [Browsable (true)]
    public Color BlinkColor
    {
      get
      {
        return cutaway != null ? cutaway.ActiveBlinkColor : defaultValues.DefaultBlinkColor ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.ActiveBlinkColor)
        {
          return ;
        }
        
        Color lastNotifyValue = cutaway.ActiveBlinkColor ;
        // The active colour drives the current display, and BlinkColor is the copy kept with the
        // symbol. Both are set so that they do not diverge after a change.
        cutaway.ActiveBlinkColor = value ;
        cutaway.BlinkColor = value ;
        this.NotifyContainerChanged ("BlinkColor", lastNotifyValue, value) ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// Read/Write property that sets the blinking mode of the control. When the control is in one of the 
    /// blinking modes, the control will alternate its display between two colors defined by the 
    /// BlinkColor and FillColor at the rate defined by the BlinkSpeed property
    /// </summary>
    [DefaultValueAttribute(CutawayBlinkModeOptions.CutawayNoBlink)]
    [CLSCompliant (false)]
    [Bindable (false)]
    [Browsable (true)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that sets the blinking mode of the control. When the control is in one of the blinking modes, the control will alternate its display between two colors defined by BlinkColor and FillColor at the rate defined by the BlinkSpeed property")]
    public CutawayBlinkModeOptions BlinkMode
    {
      get
      {
        return cutaway != null ? cutaway.ActiveBlinkMode : defaultValues.DefaultBlinkMode ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.ActiveBlinkMode)
        {
          return ;
        }
        
        CutawayBlinkModeOptions lastNotifyValue = cutaway.ActiveBlinkMode ;
        // Blink mode is clamped between NoBlink and BlinkModeActiveBlinkColor. The active and
        // persisted copies are then set to the same clamped value.
        cutaway.ActiveBlinkMode = (CutawayBlinkModeOptions) NetMisc.NetClamp ((short) value, (short) CutawayBlinkModeOptions.CutawayNoBlink, (short) CutawayBlinkModeOptions.CutawayBlink) ;
        cutaway.BlinkMode = cutaway.ActiveBlinkMode ;
        cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("BlinkMode", lastNotifyValue, cutaway.BlinkMode) ;
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the speed at which the control blinks when the BlinkMode 
    /// property is set to other then BlinkModeOptions.NoBlink.
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the speed at which the control blinks when the BlinkMode property is set to other then BlinkModeOptions.NoBlink.")]
    [Bindable (false)]
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(BlinkSpeedOptions.Medium)]
    [Browsable (true)]
    [CLSCompliant (false)]
    public BlinkSpeedOptions BlinkSpeed
    {
      get
      {
        return cutaway != null ? cutaway.BlinkSpeed : defaultValues.DefaultBlinkSpeed ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.BlinkSpeed)
        {
          return ;
        }
        
        BlinkSpeedOptions lastNotifyValue = cutaway.BlinkSpeed ;
        // The stored speed is the range-mapped value, not the assigned one. It can therefore
        // differ from value, and the notification reports what was actually stored.
        cutaway.BlinkSpeed = GetBlinkSpeedRange ((short) value) ;
        InvalidateEx () ;
        this.NotifyContainerChanged ("BlinkSpeed", lastNotifyValue, cutaway.BlinkSpeed) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the type of border that is displayed around the cutaway control
    /// </summary>
    [DefaultValueAttribute(BorderTypeOptions.BroderTypeInset)]
    [Bindable (false)]
    [CLSCompliant (false)]
    [Browsable (true)]
    [CategoryAttribute ("Appearance")]
    [DescriptionAttribute ("Read/Write property that retrieves/sets the type of border that is displayed around the cutaway control")]
    public BorderTypeOptions BorderType
    {
      get
      {
        return cutaway != null ? cutaway.BorderType : defaultValues.DefaultBorderType ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.BorderType)
        {
          return ;
        }
        // Undefined enum values are dropped silently with no notification, so an integer cast into
        // BorderTypeOptions cannot reach the renderer.
        if (!Enum.IsDefined (cutaway.BorderType.GetType(), value))
        {
          return ;
        }
        BorderTypeOptions lastNotifyValue = cutaway.BorderType ;
        cutaway.BorderType = value ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("BorderType", lastNotifyValue, value) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance 
    /// when AnimationMode is set to 2 - AnimationModeDiscreteFill
    /// </summary>
    [DefaultValueAttribute(false)]
    [Bindable (false)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
    public bool DiscreteValue1
    {
      get
      {
        return cutaway != null ? cutaway.GetDiscreteValue (0) : defaultValues.DefaultDiscreteValue ;
      }
      set
      {
        // During initialization the discrete flag is only buffered in a backing field.
        if (this._Initializing)
        {
          this._discreteValue1 = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetDiscreteValue (0))
        {
          return ;
        }

        bool lastNotifyValue = cutaway.GetDiscreteValue (0) ;
        // Discrete values are limited to five slots by setdiscretevalue, independently of
        // BandCount.
        if (SetDiscreteValue (0, value))
        {
          NotifyContainerChanged ("DiscreteValue1", lastNotifyValue, cutaway.GetDiscreteValue (0)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when 
    /// AnimationMode is set to 2 - AnimationModeDiscreteFill
    /// </summary>
    [DefaultValueAttribute(false)]
    [Bindable (false)]
    [Browsable (false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
    public bool DiscreteValue2
    {
      get
      {
        return cutaway != null ? cutaway.GetDiscreteValue (1) : defaultValues.DefaultDiscreteValue ;
      }
      set
      {
        if (this._Initializing)
        {
          this._discreteValue2 = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetDiscreteValue (1))
        {
          return ;
        }

        bool lastNotifyValue = cutaway.GetDiscreteValue (1) ;
        if (SetDiscreteValue (1, value))
        {
          NotifyContainerChanged ("DiscreteValue2", lastNotifyValue, cutaway.GetDiscreteValue (1)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode 
    /// is set to 2 - AnimationModeDiscreteFill
    /// </summary>
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(false)]
    [Bindable (false)]
    [Browsable (false)]
    [DescriptionAttribute ("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
    public bool DiscreteValue3
    {
      get
      {
        return cutaway != null ? cutaway.GetDiscreteValue (2) : defaultValues.DefaultDiscreteValue ;
      }
      set
      {
        if (this._Initializing)
        {
          this._discreteValue3 = value ;
          return ;
        }
        if (this.cutaway == null)
        {
          return ;
        }
        if (value == this.cutaway.GetDiscreteValue (2))
        {
          return ;
        }
        
        bool lastNotifyValue = this.cutaway.GetDiscreteValue (2) ;
        if (SetDiscreteValue (2, value))
        {
          this.NotifyContainerChanged ("DiscreteValue3", lastNotifyValue, cutaway.GetDiscreteValue (2) ) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when 
    /// AnimationMode is set to 2 - AnimationModeDiscreteFill
    /// </summary>
    [Bindable (false)]
    [Browsable (false)]
    [DefaultValueAttribute(false)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
    public bool DiscreteValue4
    {
      get
      {
        return cutaway != null ? cutaway.GetDiscreteValue (3) : defaultValues.DefaultDiscreteValue ;
      }
      set
      {
        if (this._Initializing)
        {
          this._discreteValue4 = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetDiscreteValue (3))
        {
          return ;
        }
        
        bool lastNotifyValue = cutaway.GetDiscreteValue (3) ;
        if (SetDiscreteValue (3, value))
        {
          NotifyContainerChanged ("DiscreteValue4", lastNotifyValue, cutaway.GetDiscreteValue (3)) ;
        }
      }
    }
    /// <summary>
    /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when 
    /// AnimationMode is set to 2 - AnimationModeDiscreteFill
    /// </summary>
    [Browsable (true)]
    [DescriptionAttribute ("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
    [DefaultValueAttribute(false)]
    [CategoryAttribute ("Animation")]
    [Bindable (false)]
    public bool DiscreteValue5
    {
      get
      {
        // DiscreteValue5 is the only discrete flag shown in the property grid (Browsable true).
        return cutaway != null ? cutaway.GetDiscreteValue (4) : defaultValues.DefaultDiscreteValue ;
      }
      set
      {
        if (this._Initializing)
        {
          this._discreteValue5 = value ;
          return ;
        }
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.GetDiscreteValue (4))
        {
          return ;
        }
        
        bool lastNotifyValue = cutaway.GetDiscreteValue (4) ;
        if (SetDiscreteValue (4, value))
        {
          NotifyContainerChanged ("DiscreteValue5", lastNotifyValue, cutaway.GetDiscreteValue (4)) ;
        }
      }
    }
 
    /// <summary>
    /// Reset property for framework
    /// </summary>
    public void ResetEmptyColor()
    {
      // The reset colour is a dark grey (50, 50, 50), set through the public setter so that the
      // change is notified.
      this.EmptyColor = System.Drawing.Color.FromArgb((int) 50, (int) 50, (int) 50);
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the background color that appears behind the filled area of the 
    /// control in the unfilled area
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the background color that appears behind the filled area of the control in the unfilled area")]
    [Bindable (false)]
    [Browsable (true)]
    [CategoryAttribute ("Animation")]
    public Color EmptyColor
    {
      get
      {
        return cutaway != null ? cutaway.EmptyColor : defaultValues.DefaultEmptyColor ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.EmptyColor)
        {
          return ;
        }
        
        Color lastNotifyValue = cutaway.EmptyColor ;
        cutaway.EmptyColor = value ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("EmptyColor", lastNotifyValue, cutaway.EmptyColor) ;
      }
    }
    /// <summary>
    /// Reset property for framework
    /// </summary>
    public void ResetFillColor()
    {
      this.FillColor = this.defaultValues.DefaultFillColor;
    }
    /// <summary>
    /// Sets/Gets fill color of the control
    /// </summary>
    [Bindable (false)]
    [RefreshProperties (RefreshProperties.All)]
    [CategoryAttribute ("Animation")]
    [DescriptionAttribute ("Sets/Gets fill color of the control")]
    [Browsable (true)]
    public Color FillColor
    {
      get
      {
        return cutaway != null ? cutaway.ActiveFillColor : defaultValues.DefaultFillColor ;
      }
      set
      {
        // No cutaway or an unchanged colour means no repaint and no notification.
        if ((cutaway == null) || (value == cutaway.ActiveFillColor))
        {
          return ;
        }

        Color lastNotifyValue = cutaway.ActiveFillColor ;
        // FillColor follows the same active-and-stored pairing as BlinkColor.
        cutaway.ActiveFillColor = value ;
        cutaway.FillColor = value ;
        cutaway.SetModifiedFlag () ;
        Rectangle rect = this.ClientRectangle ;
        // The pieces are recomputed for the current client area so that FillRectangle and
        // SurfaceRectangle are valid before their union is invalidated. Only that area is
        // repainted rather than the whole control.
        cutaway.ComputePieces (rect) ;
        RectangleF invalidateRect = RectangleF.Union (cutaway.FillRectangle, cutaway.SurfaceRectangle) ;
        Region invalRegion = new Region (invalidateRect) ;
        Invalidate (invalRegion) ;
        // Region wraps a GDI handle, so it is disposed as soon as Invalidate has taken it.
        invalRegion.Dispose () ;
        cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("FillColor", lastNotifyValue, cutaway.ActiveFillColor) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the analog value in the control that is used to control the 
    /// Analog Color Fill animations
    /// </summary>
    [DefaultValueAttribute(50d)]
    [Browsable (true)]
    [DescriptionAttribute ("Read/Write property that retrieves/sets the analog value in the control that is used to control the Analog Color Fill animations")]
    [Bindable (true)]
    [CategoryAttribute ("Animation")]
    public double Level
    {
      get
      {
        return cutaway != null ? cutaway.Level : defaultValues.DefaultLevel  ;
      }
      set
      {
        if ((cutaway == null) || (value == cutaway.Level))
        {
          return ;
        }
        // During initialization the raw value is stored unclamped, because LevelMin and LevelMax
        // may not yet hold their final values. The mode check below is skipped as well.
        if (this._Initializing)
        {
          this.cutaway.Level = value ;
          return ;
        }
        // Level property does not support animation mode of integer analog fill
        if (this.cutaway.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)
        {
          return ;
        }

        double lastNotifyValue = this.cutaway.Level ;
                
        Rectangle rect = this.ClientRectangle ;
        // The value is clamped to the current range before use. For example, with LevelMin 0 and
        // LevelMax 100, setting 130 stores 100.
        double theValue = NetMisc.NetClamp (value, cutaway.LevelMin, cutaway.LevelMax) ;
        // The invalid rectangle must be computed from the old level before cutaway.Level is
        // overwritten. Otherwise the band that shrinks or grows would not be covered.
        RectangleF invalidateRect = this.cutaway.GetInvalidRectFromLevelChange (rect, this.cutaway.Level, theValue) ;

        cutaway.Level = theValue ;

        // Same handling as in FillColor: the region is used only for this Invalidate call and
        // disposed immediately.
        Region invalRegion = new Region (invalidateRect) ;
        this.Invalidate (invalRegion) ;
        invalRegion.Dispose () ;
        this.cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("Level", lastNotifyValue, cutaway.Level) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the analog value in the control that is used to control the 
    /// Analog Interger Color Fill animations
    /// </summary>
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute((short) 50)]
    [DescriptionAttribute (" Read/Write property that retrieves/sets the analog interger value in the control that is used to control the Analog Interger Color Fill animations")]
    [Bindable (true)]
    [Browsable (true)]
    public short LevelInt
    {
      get
      {
        return cutaway != null ? cutaway.LevelInt : defaultValues.DefaultLevelInt ;
      }
      set
      {
        if ((cutaway == null) || (value == cutaway.LevelInt))
        {
          return ;
        }
        if (this._Initializing)
        {
          this.cutaway.LevelInt = value ;
          return ;
        }
        // Leveint property only supports animation mode of integer analog fill
        if (this.cutaway.AnimationMode != AnimationModeOptions.AnalogIntegerColorFill)
        {
          return ;
        }

        short lastNotifyValue = this.cutaway.LevelInt ;
                
        Rectangle rect = this.ClientRectangle ;
        // The clamp runs on doubles and the result is truncated back to short. With LevelMax 99.7
        // and an input of 120, the result is 99.
        short theValue = (short) NetMisc.NetClamp((double) value, (double) this.cutaway.LevelMin, (double) this.cutaway.LevelMax);
        // The previous drawn level is read from cutaway.Level, because that is what the last paint
        // used, before Level is replaced with the integer value.
        RectangleF invalidateRect = this.cutaway.GetInvalidRectFromLevelChange (rect, this.cutaway.Level, theValue) ;

        cutaway.LevelInt = theValue ;
        // Also set cutaway.Level which holds the actual value of
        // of cutaway used in drawing animations
        cutaway.Level = theValue ;

        Region invalRegion = new Region (invalidateRect) ;
        this.Invalidate (invalRegion) ;
        invalRegion.Dispose () ;
        this.cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("LevelInt", lastNotifyValue, cutaway.LevelInt) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the analog value in the control that is the maximum value the 
    /// level property can obtain. Values entered above LevelMax result in no change in the appearance 
    /// of the control
    /// </summary>
    [Browsable (true)]
    [DescriptionAttribute ("Read/Write property that retrieves/sets the analog value in the control that is the maximum value the level property can obtain. Values entered above LevelMax result in no change in the appearance of the control")]
    [Bindable (true)]
    [DefaultValueAttribute(100d)]
    [CategoryAttribute ("Animation")]
    public double LevelMax
    {
      get
      {
        return cutaway != null ? cutaway.LevelMax : defaultValues.DefaultLevelMax ;
      }
      set
      {
        // During initialization the value goes straight to the cutaway with no equality check, no
        // LevelMin adjustment and no designer notification. The serializer may set LevelMax before
        // LevelMin, so the two are not compared here.
        if (this._Initializing)
        {
          this.cutaway.LevelMax = value ;
          return ;
        }
        if ((cutaway == null) || (cutaway.LevelMax == value))
        {
          return ;
        }
        
        double lastNotifyValue = cutaway.LevelMax ;
        cutaway.LevelMax = value ;
        // A zero-width range is never kept. If LevelMax is set equal to LevelMin, it is raised by
        // one (LevelMin 0, LevelMax set to 0, stored as 1), so the level span used for drawing
        // never becomes zero.
        if (cutaway.LevelMax == cutaway.LevelMin)
        {
          ++cutaway.LevelMax ;
        }
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("LevelMax", lastNotifyValue, cutaway.LevelMax) ;
      }
    }
    /// <summary>
    /// Read/Write property that retrieves/sets the analog value in the control that is the minimum value the 
    /// level property can obtain. Values entered below LevelMin result in no change in the appearance 
    /// of the control
    /// </summary>
    [DescriptionAttribute ("Read/Write property that retrieves/sets the analog value in the control that is the minimum value the level property can obtain. Values entered below LevelMin result in no change in the appearance of the control")]
    [DefaultValueAttribute(0d)]
    [Browsable (true)]
    [Bindable (true)]
    [CategoryAttribute ("Animation")]
    public double LevelMin 
    {
      get
      {
        return cutaway != null ? cutaway.LevelMin : defaultValues.DefaultLevelMin ;
      }
      set
      {
        if (_Initializing)
        {
          cutaway.LevelMin = value ;
          return ;
        }
        // This setter has no guard for a null cutaway, unlike LevelMax, so it relies on the
        // cutaway that the constructor always creates.
        if (cutaway.LevelMin == value)
        {
          return ;
        }
        double lastNotifyValue = cutaway.LevelMin ;
        cutaway.LevelMin = value ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("LevelMin", lastNotifyValue, cutaway.LevelMin) ;
      }
    }
    /// <summary>
    /// Sets/Gets whether control supports multicolor fill
    /// </summary>
    [CategoryAttribute ("Animation")]
    [DefaultValueAttribute(false)]
    [DescriptionAttribute ("Sets/Gets whether control supports multicolor fill")]
    [RefreshProperties (RefreshProperties.All)]
    [Bindable (false)]
    [Browsable (true)]
    public bool MultiColorFill
    {
      get
      {
        return cutaway != null ? cutaway.MultiColorFill : defaultValues.DefaultMultiFillColor ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        
        // There is no equality check here, so setting the same value still marks the symbol
        // modified and sends a notification.
        bool lastNotifyValue = cutaway.MultiColorFill ;
        cutaway.MultiColorFill = value ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("MultiColorFill", lastNotifyValue, cutaway.MultiColorFill) ;
      }
    }
    /// <summary>
    /// Site of the control
    /// </summary>
    public override ISite Site 
    {
      get
      {
        return base.Site;
      }
      set
      {
        // Design mode is known only once a site is assigned, so the design-time animation switch
        // is re-evaluated every time the site changes.
        base.Site = value;
        SetDisableDesignAnimation();
      }
    }
    /// <summary>
    /// Sets/Gets Visible animation mode
    /// </summary>
    [CategoryAttribute("Animation")]
    [Bindable(false)]
    [Browsable(false)]
    [DescriptionAttribute("")]
    public long VisibleAnimationMode
    {
      get
      {
        if(cutaway != null)
          return cutaway.VisibleAnimationMode;
        return this.visibleAnimationMode;
      }
      set
      {
        if(cutaway == null || value == cutaway.VisibleAnimationMode)
          return;
        // Runtime changes to VisibleAnimationMode are accepted only when the config item
        // AllowPropertyPageRuntime is exactly "1". Otherwise the write is ignored.
        string cValue = config.GetItemValue("AllowPropertyPageRuntime");
        if(cValue != "1")
          return;
        cutaway.VisibleAnimationMode = value;
      }
    }
    /// <summary>
    /// The size of the control
    /// </summary>
    protected override Size DefaultSize
    {
      get
      {
        // The default size is a tall, narrow tank: 30 wide by 120 high.
        return new System.Drawing.Size(30, 120);
      }
    }
    /// <summary>
    /// Sets/Gets User note
    /// </summary>
    [CategoryAttribute("Appearance")]
    [DescriptionAttribute("Sets/Gets User note")]
    [DefaultValueAttribute("")]
    [Browsable(true)]
    [Bindable(true)]
    public string UserNote1
    {
      get
      {
        return cutaway != null ? cutaway.UserNote1 : defaultValues.DefaultUserNote1 ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.UserNote1)
        {
          return ;
        }
        
        string lastNotifyValue = cutaway.UserNote1 ;
        cutaway.UserNote1 = value ;
        cutaway.SetModifiedFlag () ;
        this.InvalidateEx () ;
        this.NotifyContainerChanged ("UserNote1", lastNotifyValue, cutaway.UserNote1) ;
      }
    }
    /// <summary>
    /// Sets/Gets User note
    /// </summary>
    [Bindable(true)]
    [DescriptionAttribute("Sets/Gets User note")]
    [DefaultValueAttribute("")]
    [Browsable(true)]
    [CategoryAttribute("Appearance")]
    public string UserNote2 
    {
      get
      {
        return cutaway != null ? cutaway.UserNote2 : defaultValues.DefaultUserNote2 ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.UserNote2)
        {
          return ;
        }
        
        string lastNotifyValue = cutaway.UserNote2 ;
        cutaway.UserNote2 = value ;
        cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("UserNote2", lastNotifyValue, cutaway.UserNote2) ;
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// Sets/Gets User note
    /// </summary>
    [DescriptionAttribute("Sets/Gets User note")]
    [DefaultValueAttribute("")]
    [Browsable(true)]
    [Bindable(true)]
    [CategoryAttribute("Appearance")]
    public string UserNote3 
    {
      get
      {
        return cutaway != null ? cutaway.UserNote3 : defaultValues.DefaultUserNote3 ;
      }
      set
      {
        if (cutaway == null)
        {
          return ;
        }
        if (value == cutaway.UserNote3)
        {
          return ;
        }
        
        string lastNotifyValue = cutaway.UserNote3 ;
        cutaway.UserNote3 = value ;
        cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("UserNote3", lastNotifyValue, cutaway.UserNote3) ;
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// Sets/Gets Water surface
    /// </summary>
    [Browsable(true)]
    [Bindable(true)]
    [DescriptionAttribute("Sets/Gets Water surface")]
    [CategoryAttribute("Appearance")]
    [DefaultValueAttribute(true)]
    public bool WaterSurface 
    {
      get
      {
        return cutaway != null ? cutaway.WaterSurface : defaultValues.DefaultWaterSurface ;
      }
      set
      {
        // This setter has no guard for a null cutaway, unlike the user-note setters.
        if (value == cutaway.WaterSurface)
        {
          return ;
        }
        
        bool lastNotifyValue = cutaway.WaterSurface ;
        cutaway.WaterSurface = value ;
        cutaway.SetModifiedFlag () ;
        this.NotifyContainerChanged ("WaterSurface", lastNotifyValue, cutaway.WaterSurface) ;
        this.InvalidateEx () ;
      }
    }
    /// <summary>
    /// set the breakpoint value for band
    /// band : 0 for band1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool SetBandBreakpoint (int index, double newValue)
    {
      // The public-style wrapper forwards to the lower-case implementation. The return value tells
      // the caller whether a notification is due.
      return setbandbreakpoint (index, newValue) ;
    }
    /// <summary>
    /// set the breakpoint value for band
    /// band : 0 for band1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool setbandbreakpoint (int index, double newValue)
    {
      // The index must lie below the current BandCount. After BeginInit this is 0, so every
      // breakpoint write is rejected until the bands are restored.
      if ((index < 0) || (index >= cutaway.BandCount))
      {
        return false ;
      }
      if (newValue == cutaway.GetBandBreakpoint (index))
      {
        return false ;
      }
      cutaway.SetBandBreakpoint (index, newValue) ;
      cutaway.SetModifiedFlag () ;
      this.InvalidateEx () ;

      return true ;
    }
    /// <summary>
    /// set the discrete value for the amimation
    /// index : 0 for index1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool SetDiscreteValue (int index, bool newValue)
    {
      return setdiscretevalue (index, newValue) ;
    }
    /// <summary>
    /// set the discrete value for the amimation
    /// index : 0 for index1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool setdiscretevalue (int index, bool newValue)
    {
      // Five discrete slots are fixed here and do not follow BandCount.
      const int maxDiscreteValue = (int)MaximumNumberOfValues.MaximumDiscreteValues ;
      if ((index < 0) || (index >= maxDiscreteValue))
      {
        return false;
      }
      if (newValue == this.cutaway.GetDiscreteValue (index))
      {
        return false ;
      }
      cutaway.SetDiscreteValue (index, newValue) ;
      cutaway.SetModifiedFlag () ;
      this.InvalidateEx () ;
      return true ;
    }
    /// <summary>
    /// set the band color for the animation band
    /// index : 0 for band1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool SetBandColorAndNotify (int index, Color newValue)
    {
      if ((index < 0) || (index >= cutaway.BandCount))
      {
        return false ;
      }
      if (newValue == cutaway.GetBandColor (index))
      {
        return false ;
      }

      // Transparent is a placeholder that is replaced below by the band's current colour or by the
      // band default when the band does not exist.
      Color lastNotifyValue =  System.Drawing.Color.Transparent  ;
      CutawayBands band = this.cutaway.GetBand (index) ;
      if (band != null)
      {
        lastNotifyValue = band.BandColor ;
      }

      // The colour is written before the notification is sent, so a designer reading the property
      // during OnComponentChanged sees the new value.
      cutaway.SetBandColor (index, newValue) ;

      // Each index maps to its own property name, so that the designer's undo and serialization
      // attach to the right Band<n>Color.
      switch (index)
      {
        case 0:
          if (band == null)
          {
            lastNotifyValue = defaultValues.DefaultBand1Color ;
          }
          NotifyContainerChanged("Band1Color", lastNotifyValue, newValue);
          break ;
        case 1:
          if (band == null)
          {
            lastNotifyValue = defaultValues.DefaultBand2Color ;
          }
          NotifyContainerChanged("Band2Color", lastNotifyValue, newValue);
          break ;
        case 2:
           if (band == null)
           {
             lastNotifyValue = defaultValues.DefaultBand3Color ;
           }
            NotifyContainerChanged("Band3Color", lastNotifyValue, newValue);
          break ;
        case 3:
           if (band == null)
           {
             lastNotifyValue = defaultValues.DefaultBand4Color ;
           }
          NotifyContainerChanged("Band4Color", lastNotifyValue, newValue);
          break ;
        case 4:
          if (band == null)
          {
            lastNotifyValue = defaultValues.DefaultBand5Color ;
          }
          NotifyContainerChanged("Band5Color", lastNotifyValue, newValue);
          break ;
      }
      cutaway.SetModifiedFlag () ;
      this.InvalidateEx () ;

      return true ;
    }
    /// <summary>
    /// set the integer breakpoint value for band
    /// index : 0 for band1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool SetBandIntBreakpoint (int index, int newValue)
    {
      // Same bounds rule as the double breakpoints: the index must be below BandCount.
      if ((index < 0) || (index >= this.cutaway.BandCount))
      {
        return false ;
      }
      if (newValue == this.cutaway.GetBandIntBreakpoint (index))
      {
        return false ;
      }
      cutaway.SetBandIntBreakpoint (index, newValue) ;
      cutaway.SetModifiedFlag () ;
      this.InvalidateEx () ;

      return true ;
    }
    /// <summary>
    /// set the band style for band
    /// index : 0 for band1 and so on
    /// newValue: the setting value
    /// </summary>
    private bool SetBandStyle (int index, short newValue)
    {
      // Styles follow the same bounds rule.
      if ((index < 0) || (index >= this.cutaway.BandCount))
      {
        return false ;
      }
      if (newValue == cutaway.GetBandStyle (index))
      {
        return false ;
      }
      cutaway.SetBandStyle (index, newValue) ;
      cutaway.SetModifiedFlag () ;
      this.InvalidateEx () ;

      return true ;
    }
    /// <summary>
    /// Gets the blink speed setting in from a setting from the For legacy conversion
    /// Public SymbolFactoryOCX.OCXCutawayBlinkSpeedOptions property set from legacy SFOCXs
    /// </summary>
    private BlinkSpeedOptions GetBlinkSpeedRange (short speed)
    {
      // Maps a raw half-period in ms onto the three speed options: 700 and below gives Fast, 701
      // to 1200 gives Medium, and anything above 1200 gives Slow. For example, 1000 yields Medium.
      // The enum value passed in is cast to short first, so the result depends on the numeric
      // values of BlinkSpeedOptions.
      if (speed <= 700)
      {
        return BlinkSpeedOptions.Fast ;
      }
      else if ((speed > 700) && (speed <= 1200))
      {
        return BlinkSpeedOptions.Medium ;
      }
      return BlinkSpeedOptions.Slow ;
    }
    /// <summary>
    /// Invalidates the control and updates the screen
    /// </summary>
    private void InvalidateEx ()
    {
      // The whole control is invalidated. The repaint happens on the next paint cycle, not
      // synchronously.
      base.Invalidate () ;
    }
    /// <summary>
    /// To redraw the control
    /// </summary>
    internal void RedrawSymbol ()
    {
      // Timer-driven redraw requests are dropped when the control neither blinks nor animates,
      // because nothing on screen can change between ticks. Explicit property changes still
      // repaint through InvalidateEx or Invalidate.
      if ((BlinkMode == CutawayBlinkModeOptions.CutawayNoBlink) && (AnimationMode == AnimationModeOptions.None))
        {
          return ;
        }
      this.Invalidate () ;
    }
    /// <summary>
    /// Copies properties from one class to another
    /// </summary>
    internal static void CopyProperties (CutawayControl source, ref CutawayControl dest)
    {
      // A null source or destination makes this a no-op rather than an error.
      if ((source == null) || (dest == null))
      {
        return ;
      }
      // Scalar properties go through the public setters, so each one is clamped and notified like
      // a user change on the destination.
      dest.BandCount = source.BandCount ;
      dest.EmptyColor = source.EmptyColor ;
      dest.FillColor = source.FillColor ;
      dest.BorderType = source.BorderType ;
      dest.WaterSurface = source.WaterSurface ;
      dest.BlinkMode = source.BlinkMode ;
      dest.BlinkColor = source.BlinkColor ;
      dest.BlinkSpeed = source.BlinkSpeed ;
      dest.LevelMax = source.LevelMax ;
      dest.LevelMin = source.LevelMin ;
      dest.Level = source.Level ;
      dest.LevelInt = source.LevelInt;
      dest.MultiColorFill = source.MultiColorFill ;
      dest.UserNote1 = source.UserNote1 ;
      dest.UserNote2 = source.UserNote2 ;
      dest.UserNote3 = source.UserNote3 ;
      // The destination receives a fresh cutaway, which replaces the one whose properties were
      // just set; the old one is released and the new one redraws the destination. The source's
      // full state is then copied into it by Cutaway.CopyProperties, the bands as new objects, so
      // a change to one control's bands does not show in the other.
      if (dest.cutaway != null)
      {
        dest.cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate (dest.RedrawSymbol) ;
        dest.cutaway.Dispose () ;
      }
      dest.cutaway = new Cutaway () ;
      dest.cutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate (dest.RedrawSymbol) ;
      Cutaway destCutaway = dest.cutaway ;
      Cutaway.CopyProperties (source.cutaway, ref destCutaway) ;

      // bump the AllowDrop property, required by the framework
      bool allowDrop = dest.AllowDrop ;
      dest.AllowDrop = !allowDrop ;
      dest.AllowDrop = allowDrop ;
    }

    private void NotifyContainerChanged(string propertyName, object oldValue, object newValue)
    {
      // With no site, there is no change service and the notification is silently skipped, which
      // is the normal case at run time.
      IComponentChangeService componentChangeSvc = (IComponentChangeService) this.GetService (typeof (IComponentChangeService)) ;
      PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties (this);
      PropertyDescriptor propertyDescriptor = null ;
      if (propertyDescriptors != null)
      {
        // only if the property sheet is available!
        propertyDescriptor = propertyDescriptors.Find (propertyName, false) ;
      }
      if (componentChangeSvc != null)
      {
        componentChangeSvc.OnComponentChanged (this, propertyDescriptor, oldValue, newValue) ;
      }
    }
    /// <summary>
    /// Get config settings 
    /// </summary>
    private void GetConfig()
    {
      // The config file is looked up next to the running executable, not next to this assembly. In
      // the designer, that is the designer's own folder.
      string strExePath = System.Windows.Forms.Application.StartupPath;
      string strFilePath = strExePath + "\\SymbolFactoryDotNet.Config";
      try
      {
        // The config is held in a static field, so every CutawayControl in the process shares the
        // last one read.
        config = SymbolConfig.ReadConfig(strFilePath);
      }
      catch(Exception)
      {
        // A file that cannot be read leaves an empty config, as StandardControl does.
        config = new SymbolConfig();
      }
    }
    /// <summary>
    /// Sets Configuration settings
    /// </summary>
    private void SetConfigValues()
    {
      // The visible mode is set before the caption texts, and both read from the same static
      // config.
      SetDefaultVisibleAnimationMode();
      SetConfigAnimationValues();
    }
    /// <summary>
    /// Sets DisableDesignAnimation property of the symbol.
    /// </summary>
    private void SetDisableDesignAnimation()
    {
      // If the key is missing, the current DisableAnimation state is left untouched.
      string cValue = config.GetItemValue("DisableDesignAnimation");
      if(cValue == null)
        return;
      if(cutaway==null)
        return;
      // The value must parse as a base-10 Int16. Other text throws a FormatException, which is not
      // caught here.
      int nValue = Convert.ToInt16(cValue, 10);
      // Animation is disabled only in design mode with a non-zero setting. At run time it is
      // always re-enabled.
      if (DesignMode && nValue != 0)
        cutaway.DisableAnimation = true;
      else
        cutaway.DisableAnimation = false;
    }
    /// <summary>
    /// Sets VisibleAnimationMode mode of the control from the cofiguration file
    /// </summary>
    private void SetDefaultVisibleAnimationMode()
    {
      if(cutaway==null)
        return;
      string cValue = config.GetItemValue("VisibleAnimationMode");
      if(cValue == null)
      {
        // A missing key selects 99. This still passes through the VisibleAnimationMode setter, so
        // it takes effect only when AllowPropertyPageRuntime is "1".
        this.VisibleAnimationMode = (long)VisibleAnimationModeOptions.DefaultVisible;
        return;
      }
      // The value must be a base-10 integer. Non-numeric text throws from Convert.ToInt64.
      long nValue = Convert.ToInt64(cValue, 10);
      this.VisibleAnimationMode = nValue;
    }
    /// <summary>
    /// Set configuration of animation settings
    /// </summary>
    private void SetConfigAnimationValues()
    {
      if(cutaway==null)
        return;
      // Each caption is overridden only when its key exists. Missing keys keep the texts the
      // cutaway already has.
      string cValue = config.GetItemValue("AnimationModeCaptionText");
      if(cValue!=null)
        this.cutaway.AnimationModeCaptionText = cValue;
      cValue = config.GetItemValue("AnalogColorFillModeText");
      if(cValue!=null)
        this.cutaway.AnalogColorFillModeText = cValue;
      cValue = config.GetItemValue("DiscreteColorFillModeText");
      if(cValue!=null)
        this.cutaway.DiscreteColorFillModeText = cValue;
      cValue = config.GetItemValue("AnalogIntColorFillModeText");
      if(cValue!=null)
        this.cutaway.AnalogIntegerColorFillModeText = cValue;
      cValue = config.GetItemValue("HideBandCount");
      if(cValue!=null)
      {
        // The flags are one-way: a non-zero value turns hiding on, but zero never turns it off
        // again.
        int nValue = Convert.ToInt16(cValue, 10);
        if(nValue!=0)
          this.cutaway.HideBandCount = true;
      }
      cValue = config.GetItemValue("HideAnalogColorFillNotes");
      if(cValue!=null)
      {
        int nValue = Convert.ToInt16(cValue, 10);
        if(nValue!=0)
          this.cutaway.HideAnalogColorFillNotes = true;
      }
      cValue = config.GetItemValue("HideDiscreteColorFillNotes");
      if(cValue!=null)
      {
        int nValue = Convert.ToInt16(cValue, 10);
        if(nValue!=0)
          this.cutaway.HideDiscreteColorFillNotes = true;
      }
      cValue = config.GetItemValue("HideAnalogIntegerColorFillNotes");
      if(cValue!=null)
      {
        int nValue = Convert.ToInt16(cValue, 10);
        if(nValue!=0)
          this.cutaway.HideAnalogIntegerColorFillNotes = true;
      }
    }
    /// <summary>
    /// Shows the property page
    /// </summary>
    /// <param name="controlString"></param>
    public void ShowPropertyPage(string controlString)
    {
      showpropertypage(controlString);
    }
    /// <summary>
    /// Shows the property page
    /// </summary>
    /// <param name="controlString"></param>
    private void showpropertypage(string controlString)
    {
      // If no config has been read yet, a read is attempted now.
      if(config==null)//set the configuration again
        this.GetConfig();
      string cValue = config.GetItemValue("AllowPropertyPageRuntime");
      // The property page opens only for the exact string "SwtbOnly" and only when
      // AllowPropertyPageRuntime is "1". Any other input does nothing.
      if(controlString == "SwtbOnly" && cValue == "1")
      {
        PropertyDesigner propertyDesigner = new PropertyDesigner();
        EventArgs eArgs = new EventArgs();
        propertyDesigner.ShowPropertyPage(this, this, eArgs, "SwtbOnly");
      }
    }
    private void CutawayControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Nothing is painted during initialization, so half-applied properties are never drawn.
      if (this._Initializing)
      {
        return ;
      }
      if (this.cutaway != null)
      {
        // The clip rectangle is passed on so that the cutaway can limit its work to the part being
        // repainted.
        this.cutaway.Draw (e.Graphics, this.ClientRectangle, e.ClipRectangle) ;
      }

    }

    private void CutawayControl_SizeChanged(object sender, System.EventArgs e)
    {
      // The layout depends on the client size, so any resize repaints the whole control.
      base.Invalidate() ;
    }
    
    #region Cutaway Control Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      this.Name = "CutawayControl";
      this.Load += new System.EventHandler(this.CutawayControl_Load);
      this.SizeChanged += new System.EventHandler(this.CutawayControl_SizeChanged);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.CutawayControl_Paint);
    }
    #endregion

    #region System.ICloneable Members

    public object Clone ()
    {
      // The new instance builds its own cutaway and reads config in its constructor. That cutaway
      // is then released and replaced by a clone of this one.
      CutawayControl theInstance = new CutawayControl() ;

      Cutaway theCutaway = (Cutaway) this.cutaway.Clone () ;
      if ((theCutaway != null))
      {
        // The cloned cutaway's redraw callback is pointed at the new instance, so redraw ticks
        // reach the clone and not this control.
        theCutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(theInstance.RedrawSymbol);
        theInstance.cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(theInstance.RedrawSymbol);
        theInstance.cutaway.Dispose () ;
        theInstance.cutaway = theCutaway ;
      }
      else
        return null;
      theInstance.Size = this.Size ;
      // The clone is given the same site, so it reports to the same designer services as this
      // control.
      theInstance.Site = this.Site ;
      return theInstance; 
    }

    #endregion

    #region System.IDisposable Members

    /// <summary>
    /// Runs for Dispose and for a parent that disposes its child controls alike.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
      if (components != null) 
      {
        components.Dispose();
      }
      // The base control is disposed first. The cutaway's callback is removed before the cutaway
      // itself is disposed, so no redraw can reach a disposed control.
      base.Dispose (disposing) ;
      
      if (cutaway != null)
      {
        cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(this.RedrawSymbol);
        cutaway.Dispose () ;
      }
      // The field is cleared so that the null-guarded getters fall back to the defaults
      // afterwards.
      cutaway = null ;
    }

    #endregion

    #region Begin Init-End Init
    public void BeginInit()
    {
      // From here until EndInit, band setters buffer into the backing fields and painting is
      // suspended.
      _Initializing = true;
      // The buffers start from the current band values, so EndInit puts back each one that
      // nothing set.
      _band1BreakPoint = Band1Breakpoint;
      _band2BreakPoint = Band2Breakpoint;
      _band3BreakPoint = Band3Breakpoint;
      _band4BreakPoint = Band4Breakpoint;
      _band1IntBreakPoint = Band1IntBreakpoint;
      _band2IntBreakPoint = Band2IntBreakpoint;
      _band3IntBreakPoint = Band3IntBreakpoint;
      _band4IntBreakPoint = Band4IntBreakpoint;
      _band1Color = Band1Color;
      _band2Color = Band2Color;
      _band3Color = Band3Color;
      _band4Color = Band4Color;
      _band5Color = Band5Color;
      _band1Style = Band1Style;
      _band2Style = Band2Style;
      _band3Style = Band3Style;
      _band4Style = Band4Style;
      _band5Style = Band5Style;
      _discreteValue1 = DiscreteValue1;
      _discreteValue2 = DiscreteValue2;
      _discreteValue3 = DiscreteValue3;
      _discreteValue4 = DiscreteValue4;
      _discreteValue5 = DiscreteValue5;
      // Band count drops to 0 during initialization, so band lookups return nothing and indexed
      // band writes fail their bounds checks.
      cutaway.BandCount = 0;
    }

    public void EndInit()
    {
      _Initializing = false;
      // A collection set during initialization brings the bands back. When nothing did, the
      // seven bands come back and take the buffered values.
      if (_bandCollection != null)
      {
        BandsCollection = _bandCollection;
        _bandCollection = null;
      }
      else if (cutaway.BandCount == 0)
      {
        cutaway.BandCount = 7;
        cutaway.SetBandBreakpoint(0, _band1BreakPoint);
        cutaway.SetBandBreakpoint(1, _band2BreakPoint);
        cutaway.SetBandBreakpoint(2, _band3BreakPoint);
        cutaway.SetBandBreakpoint(3, _band4BreakPoint);
        cutaway.SetBandIntBreakpoint(0, _band1IntBreakPoint);
        cutaway.SetBandIntBreakpoint(1, _band2IntBreakPoint);
        cutaway.SetBandIntBreakpoint(2, _band3IntBreakPoint);
        cutaway.SetBandIntBreakpoint(3, _band4IntBreakPoint);
        cutaway.SetBandColor(0, _band1Color);
        cutaway.SetBandColor(1, _band2Color);
        cutaway.SetBandColor(2, _band3Color);
        cutaway.SetBandColor(3, _band4Color);
        cutaway.SetBandColor(4, _band5Color);
        cutaway.SetBandStyle(0, (short) _band1Style);
        cutaway.SetBandStyle(1, (short) _band2Style);
        cutaway.SetBandStyle(2, (short) _band3Style);
        cutaway.SetBandStyle(3, (short) _band4Style);
        cutaway.SetBandStyle(4, (short) _band5Style);
        cutaway.SetDiscreteValue(0, _discreteValue1);
        cutaway.SetDiscreteValue(1, _discreteValue2);
        cutaway.SetDiscreteValue(2, _discreteValue3);
        cutaway.SetDiscreteValue(3, _discreteValue4);
        cutaway.SetDiscreteValue(4, _discreteValue5);
      }
      this.InvalidateEx () ;
    }
    #endregion
    private void CutawayControl_Load(object sender, System.EventArgs e)
    {
      // Config is read again on Load, because the process startup path is reliable by then, and
      // the config-driven values are re-applied to this instance.
      this.GetConfig();
      config = config;
      this.SetConfigValues();
    }
  }
}
