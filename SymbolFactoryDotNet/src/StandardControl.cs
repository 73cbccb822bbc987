using System;
using System.Drawing;

using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design ;
using System.Drawing.Design ;
using System.Collections;
using System.Windows.Forms;
using System.IO ;
using Microsoft.Win32 ;
using System.Reflection ;
using PreEmptive.Attributes;

using NetToolKit ;
using NetSecurityBlanket;
using SymbolFactoryNetEngine;
using System.Security.Principal;

namespace SymbolFactoryDotNet
{
    /// <summary>
    /// Windows Forms control that displays and animates a symbol.
    /// </summary>
    [PreEmptive.Attributes.Feature("StandardControl")]
    [ToolboxBitmap(typeof(StandardControl), "StdCtrl.bmp")]
    [Designer(typeof(PropertyDesigner))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(StdControlCodeDomSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
    [Serializable]
    public sealed class StandardControl: System.Windows.Forms.UserControl, System.ICloneable, System.IDisposable, 
        System.ComponentModel.ISupportInitialize
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// True between BeginInit and EndInit. During that window the buffered setters only store
        /// values in the underscore fields, and OnPaint draws nothing.
        /// </summary>
        private bool _Initializing = false;
        /// <summary>
        /// Values buffered while initializing. Of these, only _size is applied by EndInit.
        /// </summary>
        private double _band1BreakPoint;
        private double _band2BreakPoint;
        private double _band3BreakPoint;
        private double _band4BreakPoint;
        private int _band1IntBreakPoint;
        private int _band2IntBreakPoint;
        private int _band3IntBreakPoint;
        private int _band4IntBreakPoint;
        private Color _band1Color;
        private Color _band2Color;
        private Color _band3Color;
        private Color _band4Color;
        private Color _band5Color;
        private BandStyleOptions _band1Style;
        private BandStyleOptions _band2Style;
        private BandStyleOptions _band3Style;
        private BandStyleOptions _band4Style;
        private BandStyleOptions _band5Style;
        private Size _size;

        /// <summary>
        /// Engine object that owns all symbol state. Most properties fall back to fixed defaults
        /// while it is null, and Dispose sets it to null.
        /// </summary>
        [NonSerialized]
        [Browsable(false)]
        [CLSCompliant(false)]
        internal ActiveSymbol activeSymbol;
        internal SymbolConfig config = null;
        private StandardControlDefaultValues defaultValues = new StandardControlDefaultValues();
        /// <summary>
        /// Shared by all instances. It stays null until a license check reports Licensed, then
        /// becomes false.
        /// </summary>
        private static object IsDemo = null;
        /// <summary>
        /// Set by the first CheckLicense call in any instance. Later paints reuse IsDemo instead of
        /// checking again.
        /// </summary>
        private static bool isLicSet = false;
        /// <summary>
        /// Process-wide config cache filled by GetConfig.
        /// </summary>
        private static SymbolConfig configData;
        /// <summary>
        /// Copy of the last rendered symbol on a magenta background. It is used only to compute the
        /// clip region.
        /// </summary>
        private Bitmap backgroundBitmap = null;
        /// <summary>
        /// Rendered image and region for each blink phase. They are cleared whenever something
        /// visible changes and rebuilt lazily during paint.
        /// </summary>
        private Bitmap blinkOffBitmap = null;
        private Bitmap blinkOnBitmap = null;
        private Region blinkOffRegion = null;
        private Region blinkOnRegion = null;
        /// <summary>
        /// Makes GetConfig read the config file once per process.
        /// </summary>
        private static bool isConfigDone = false;
        private bool isDefaultPaddingSet = false;
        private bool clickTransparencyOn = false;
        private DebugClass debugData = new DebugClass();
        private int padding = 1;
        /// <summary>
        /// 99 is also the value applied when the config has no VisibleAnimationMode entry.
        /// </summary>
        private long visibleAnimationMode = (long)VisibleAnimationModeOptions.DefaultVisible;
        private DebugStruct debugStruct = new DebugStruct();

		public StandardControl( )
		{
			// UserPaint with DoubleBuffer draws without flicker. SupportsTransparentBackColor
			// allows a transparent BackColor.
			SetStyle(  ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true ) ;
			UpdateStyles() ; 

			// The symbol must exist before Category is set and before InitializeComponent runs.
			// Both the Category setter and the Size property read activeSymbol.
			activeSymbol = new ActiveSymbol() ;
			Size symbolSize = this.activeSymbol.SymbolSize;

			//Bug Fix :12251
			Category = "1PMP.cat2" ;
			//Bug Fix :12251
			// The default drawing's handle in 1PMP.cat2.
			activeSymbol.SymbolHandle = 26978524L;

			//This call is required by the Win Form Designer
			InitializeComponent();

			// Lets the engine request a repaint, for example when a blink phase changes.
			activeSymbol.callbackNotifyRedraw +=
				new ActiveSymbol.NotifyRedrawDelegate(this.RedrawSymbol);
			
			// New instances inherit the licensed state established by an earlier instance.
			if(IsDemo != null)
				activeSymbol.IsDemo = (bool)IsDemo;
	
		}

        private void InitializeComponent()
        {
            this.Name = "StandardControl";
            this.Size = new System.Drawing.Size(121, 121);
            this.LocationChanged += new System.EventHandler(this.StandardControl_LocationChanged);
            this.Load += new System.EventHandler(this.StandardControl_Load);
            this.SizeChanged += new System.EventHandler(this.StandardControl_SizeChanged);
        }

        /// <summary>
        /// Dispose the Standard Control, whether through Dispose or through a parent that disposes
        /// its child controls
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // After disposal activeSymbol is null, so the getters return their defaults and the
            // setters return early.
            if (components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            this.ClearBlinkOffResource();
            this.ClearBlinkOnResource();
            if (backgroundBitmap != null)
            {
                backgroundBitmap.Dispose();
                backgroundBitmap = null;
            }

            if (activeSymbol != null)
            {
                activeSymbol.callbackNotifyRedraw -= new ActiveSymbol.NotifyRedrawDelegate(this.RedrawSymbol);
                activeSymbol.Dispose();
            }

            activeSymbol = null;
        }

		/// <summary>
		/// Read/Write property that retrieves/sets the number of bands of analog 
		/// or discrete animation when the AnimationMode property is set to 1 - AnimationModeAnalogFill 
		/// or 2 - AnimationModeDiscreteFill
		/// </summary>
        [CLSCompliant(false)]
        [Category("Animation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public SymbolFactoryNetEngine.BandCollection BandsCollection
        {
            get
            {
                if (activeSymbol == null)
                {
                    return null;
                }
                else
                {
                    return this.activeSymbol.GetBands();
                }
            }
            set
            {
                if (activeSymbol != null)
                {
                    // Outside initialization these assignments compare equal to the engine's own
                    // values and return without effect. During initialization they fill the
                    // buffered fields.
                    this.activeSymbol.SetBands(value);
                    Band1Breakpoint = this.activeSymbol.GetBandBreakpoint(0);
                    Band2Breakpoint = this.activeSymbol.GetBandBreakpoint(1);
                    Band3Breakpoint = this.activeSymbol.GetBandBreakpoint(2);
                    Band4Breakpoint = this.activeSymbol.GetBandBreakpoint(3);
                    Band1IntBreakpoint = this.activeSymbol.GetBandIntBreakpoint(0);
                    Band2IntBreakpoint = this.activeSymbol.GetBandIntBreakpoint(1);
                    Band3IntBreakpoint = this.activeSymbol.GetBandIntBreakpoint(2);
                    Band4IntBreakpoint = this.activeSymbol.GetBandIntBreakpoint(3);
                    this.ClearBlinkOnResource();
                    this.ClearBlinkOffResource();
                    this.activeSymbol.SetModifiedFlag();
                    this.InvalidateEx();
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the number of bands of analog or discrete animation
        /// when the AnimationMode property is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill.
        /// </summary>
        [Bindable(false)]
        [DefaultValue((short)7)]
        [Browsable(false)]
        [Category("Animation")]
        [Description("Read/Write property that retrieves/sets the number of bands of analog or discrete animation when the AnimationMode property is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill.")]
        public short BandCount
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.BandCount;
                }
                else
                {
                    return defaultValues.DefaultBandCount;
                }
            }
            // The setter is intentionally empty. The band count follows the engine's bands and
            // changes only through BandsCollection.
            set
            {
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets how the control appears when it is resized at design or runtime. 
        /// If set to False (default), the control is resized with the X and Y size proportions maintained 
        /// with respect to each other automatically regardless of what the user attempts to do in resizing the control. 
        /// If set to True, the control can be resized an any proportion of X and Y dimensions, thus "stretching" 
        /// the appearance of the graphic.
        /// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets how the control appears when it is resized at design or runtime. If set to False (default), the control is resized with the X and Y size proportions maintained with respect to each other automatically regardless of what the user attempts to do in resizing the control. If set to True, the control can be resized an any proportion of X and Y dimensions, thus \"stretching\" the appearance of the graphic.")]
        public bool Stretch
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    return activeSymbol.Stretch;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.Stretch)
                {
                    return;
                }
                bool oldValue = activeSymbol.Stretch;
                activeSymbol.Stretch = value;
                NotifyContainerChanged("Stretch", oldValue, activeSymbol.Stretch);
                // Either way the cached images are drawn again.
                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();

                // oldValue true means stretch is being turned off. Reassigning Size runs the
                // aspect-ratio branch, so the symbol returns to its original proportions.
                if (oldValue)
                {
                    Size = Size; // to preven change of ratio
                }
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that determines the number of blank pixels that surround the image in a Symbol Factory Standard Control.
        /// </summary>
        [Category("Animation")]
        [DefaultValue(1)]
        [Browsable(true)]
        [Bindable(false)]
        [Description("Read/Write property that determines the number of blank pixels that surround the image in a Symbol Factory Standard Control.")]
        public int Padding
        {
            get
            {
                if (activeSymbol == null)
                {
                    return 1;
                }
                else
                {
                    return this.activeSymbol.Padding;
                }
            }
            set
            {
                // Negative padding is ignored silently.
                if (value < 0)
                {
                    return;
                }
                // Marks padding as explicitly set, so the config's DefaultPadding is not applied
                // on Load. This happens even when the value equals the current one.
                isDefaultPaddingSet = true;
                if (value == activeSymbol.Padding)
                {
                    return;
                }
                int oldValue = activeSymbol.Padding;
                padding = value;
                activeSymbol.Padding = value;
                NotifyContainerChanged("Padding", oldValue, activeSymbol.Padding);

                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the name of the original category file that is needed to redraw the control in the original drawing state 
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [Description(" ")]
        public string Category
        {
            get
            {
                if (activeSymbol == null)
                {
                    // Same category the constructor assigns.
                    return "1PMP.cat2";
                }
                else
                {
                    return activeSymbol.CategoryName;
                }
            }
            set
            {
                if (activeSymbol == null)
                {
                    return;
                }
                // The comparison ignores case, so "ABC.cat2" and "abc.cat2" count as unchanged.
                if (String.Compare(value, activeSymbol.CategoryName, true) == 0)
                {
                    return;
                }

                string oldValue = activeSymbol.CategoryName;
                this.activeSymbol.CategoryName = value;
                NotifyContainerChanged("Category", oldValue, activeSymbol.CategoryName);
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets whether clicks will be handled by the control
        /// or passed to the control beneath it.
        /// </summary>
        [Category("Animation")]
        [Browsable(true)]
        [Bindable(false)]
        [DefaultValue(false)]
        [Description("Read/Write property that retrieves/sets whether clicks will be handled by control or it will be passed to the control beneath it")]
        public bool ClickTransparencyOn
        {
            get
            {
                return clickTransparencyOn;
            }
            set
            {
                clickTransparencyOn = value;
            }
        }

        /// <summary>
        /// Default size of the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // Size used by the designer when the control is first dropped.
                return new Size(120, 120);
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the smoothing appearance of symbol.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Read/Write property that retrieves/sets the smoothing appearance of symbol.")]
        [Browsable(true)]
        [Bindable(false)]
        public bool Smoothing
        {
            set
            {
                bool oldValue;
                if (activeSymbol == null || activeSymbol.Smoothing == value)
                {
                    return;
                }
                oldValue = activeSymbol.Smoothing;
                activeSymbol.Smoothing = value;
                NotifyContainerChanged("Smoothing", oldValue, value);
                this.ClearBlinkOnResource(); /*to force a redraw of a new image with the correct smoothing*/
                this.ClearBlinkOffResource(); /*to force a redraw of a new image with the correct smoothing*/
                this.InvalidateEx();
            }
            get
            {
                if (activeSymbol == null)
                {
                    return true;
                }
                else
                {
                    return activeSymbol.Smoothing;
                }
            }
        }

		/// <summary>
		/// Read/Write property that retrieves/sets the discrete value that is used to control the object's appearance 
		///  when AnimationMode is set to 2 - AnimationModeDiscreteFill
		/// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
        public bool DiscreteValue1
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    // Discrete values 1 to 5 map to engine indices 0 to 4.
                    return activeSymbol.GetDiscreteValue(0);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetDiscreteValue(0))
                {
                    return;
                }
                bool oldValue = activeSymbol.GetDiscreteValue(0);
                // The container is notified only when SetDiscreteValue reports an actual change.
                if (SetDiscreteValue(0, value))
                {
                    NotifyContainerChanged("DiscreteValue1", oldValue, activeSymbol.GetDiscreteValue(0));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance 
        ///  when AnimationMode is set to 2 - AnimationModeDiscreteFill
        /// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
        public bool DiscreteValue2
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    return activeSymbol.GetDiscreteValue(1);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetDiscreteValue(1))
                {
                    return;
                }
                bool oldValue = activeSymbol.GetDiscreteValue(1);
                if (SetDiscreteValue(1, value))
                {
                    NotifyContainerChanged("DiscreteValue2", oldValue, activeSymbol.GetDiscreteValue(1));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance 
        ///  when AnimationMode is set to 2 - AnimationModeDiscreteFill
        /// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
        public bool DiscreteValue3
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    return activeSymbol.GetDiscreteValue(2);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetDiscreteValue(2))
                {
                    return;
                }
                bool oldValue = activeSymbol.GetDiscreteValue(2);
                if (SetDiscreteValue(2, value))
                {
                    NotifyContainerChanged("DiscreteValue3", oldValue, activeSymbol.GetDiscreteValue(2));
                }
            }
        }

		/// <summary>
		/// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance 
		///  when AnimationMode is set to 2 - AnimationModeDiscreteFill
		/// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
        public bool DiscreteValue4
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    return activeSymbol.GetDiscreteValue(3);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetDiscreteValue(3))
                {
                    return;
                }
                bool oldValue = activeSymbol.GetDiscreteValue(3);
                if (SetDiscreteValue(3, value))
                {
                    NotifyContainerChanged("DiscreteValue4", oldValue, activeSymbol.GetDiscreteValue(3));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the discrete value that is used to control the object's appearance 
        ///  when AnimationMode is set to 2 - AnimationModeDiscreteFill
        /// </summary>
        [Category("Animation")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the discrete value that is used to control the object's appearance when AnimationMode is set to 2 - AnimationModeDiscreteFill")]
        public bool DiscreteValue5
        {
            get
            {
                if (activeSymbol == null)
                {
                    return false;
                }
                else
                {
                    return activeSymbol.GetDiscreteValue(4);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetDiscreteValue(4))
                {
                    return;
                }
                bool oldValue = activeSymbol.GetDiscreteValue(4);
                if (SetDiscreteValue(4, value))
                {
                    NotifyContainerChanged("DiscreteValue5", oldValue, activeSymbol.GetDiscreteValue(4));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band1 integer breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(90)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieve/set the band1 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public int Band1IntBreakpoint
        {
            get
            {

                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandIntBreakpoint(0);
                }
                else
                {
                    return defaultValues.DefaultBand1IntBreakPoint;
                }
            }
            set
            {
                // During initialization the value is only buffered; the engine is not touched.
                if (_Initializing)
                {
                    _band1IntBreakPoint = value;
                    return;
                }

                if (activeSymbol == null ||
                    value == activeSymbol.GetBandIntBreakpoint(0))
                {
                    return;
                }

                int oldValue = activeSymbol.GetBandIntBreakpoint(0);
                // The container is notified only when the engine accepted the breakpoint. An index
                // beyond BandCount is rejected.
                if (SetBandIntBreakpoint(0, value))
                {
                    NotifyContainerChanged("Band1IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(0));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band2 integer breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(80)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieve/set the band2 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public int Band2IntBreakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandIntBreakpoint(1);
                }
                else
                {
                    return defaultValues.DefaultBand2IntBreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band2IntBreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandIntBreakpoint(1))
                {
                    return;
                }
                int oldValue = activeSymbol.GetBandIntBreakpoint(1);
                if (SetBandIntBreakpoint(1, value))
                {
                    NotifyContainerChanged("Band2IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(1));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band3 integer breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(70)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieve/set the band3 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public int Band3IntBreakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandIntBreakpoint(2);
                }
                else
                {
                    return defaultValues.DefaultBand3IntBreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band3IntBreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandIntBreakpoint(2))
                {
                    return;
                }
                int oldValue = activeSymbol.GetBandIntBreakpoint(2);
                if (SetBandIntBreakpoint(2, value))
                {
                    NotifyContainerChanged("Band3IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(2));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band4 integer breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(50)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieve/set the band4 integer breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public int Band4IntBreakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandIntBreakpoint(3);
                }
                else
                {
                    return defaultValues.DefaultBand4IntBreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band4IntBreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandIntBreakpoint(3))
                {
                    return;
                }
                int oldValue = activeSymbol.GetBandIntBreakpoint(3);
                if (SetBandIntBreakpoint(3, value))
                {
                    NotifyContainerChanged("Band4IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(3));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band1 breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(90)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the band1 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public double Band1Breakpoint
        {
            get
            {

                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandBreakpoint(0);
                }
                else
                {
                    return defaultValues.DefaultBand1BreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band1BreakPoint = value;
                    return;
                }

                if (activeSymbol == null ||
                    value == activeSymbol.GetBandBreakpoint(0))
                {
                    return;
                }

                double oldValue = activeSymbol.GetBandBreakpoint(0);
                if (SetBandBreakpoint(0, value))
                {
                    NotifyContainerChanged("Band1Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(0));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band2 breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(80)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the band2 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public double Band2Breakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandBreakpoint(1);
                }
                else
                {
                    return defaultValues.DefaultBand2BreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band2BreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandBreakpoint(1))
                {
                    return;
                }
                double oldValue = activeSymbol.GetBandBreakpoint(1);
                if (SetBandBreakpoint(1, value))
                {
                    NotifyContainerChanged("Band2Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(1));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band3 breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(70)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the band3 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public double Band3Breakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandBreakpoint(2);
                }
                else
                {
                    return defaultValues.DefaultBand3BreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band3BreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandBreakpoint(2))
                {
                    return;
                }
                double oldValue = activeSymbol.GetBandBreakpoint(2);
                if (SetBandBreakpoint(2, value))
                {
                    NotifyContainerChanged("Band3Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(2));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the band4 breakpoint 
        /// at which the control changes its appearance from one animation band 
        /// setting to another when the AnimationMode property is set to AnimationModeAnalogFill.
        /// </summary>
        [DefaultValue(50)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the band4 breakpoint at which the control changes its appearance from one animation band setting to another when the AnimationMode property is set to AnimationModeAnalogFill.")]
        public double Band4Breakpoint
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.GetBandBreakpoint(3);
                }
                else
                {
                    return defaultValues.DefaultBand4BreakPoint;
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band4BreakPoint = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == activeSymbol.GetBandBreakpoint(3))
                {
                    return;
                }
                double oldValue = activeSymbol.GetBandBreakpoint(3);
                if (SetBandBreakpoint(3, value))
                {
                    NotifyContainerChanged("Band4Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(3));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the style of the control's appearance in band1 when the 
        /// AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BandStyleOptions.Original)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the style of the control's appearance in band1 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
        public BandStyleOptions Band1Style
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BandStyleOptions.Original;
                }
                else
                {
                    // The engine stores styles as short, so the value is cast to the enum here and
                    // back to short in the setter.
                    return (BandStyleOptions)activeSymbol.GetBandStyle(0);
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band1Style = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == (BandStyleOptions)activeSymbol.GetBandStyle(0))
                {
                    return;
                }
                BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(0);
                if (SetBandStyle(0, (short)value))
                {
                    NotifyContainerChanged("Band1Style", oldValue, activeSymbol.GetBandStyle(0));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the style of the control's appearance in band2 when the 
        /// AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BandStyleOptions.Original)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the style of the control's appearance in band2 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
        public BandStyleOptions Band2Style
        {
            get
            {
                if (activeSymbol == null)
                {
                    // Each band's fallback style matches the one StandardControlDefaultValues.Reset assigns to
                    // that band.
                    return BandStyleOptions.BlinkShaded;
                }
                else
                {
                    return (BandStyleOptions)activeSymbol.GetBandStyle(1);
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band2Style = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == (BandStyleOptions)activeSymbol.GetBandStyle(1))
                {
                    return;
                }
                BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(1);
                if (SetBandStyle(1, (short)value))
                {
                    NotifyContainerChanged("Band2Style", oldValue, activeSymbol.GetBandStyle(1));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the style of the control's appearance in band3 when the 
        /// AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BandStyleOptions.Original)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the style of the control's appearance in band3 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
        public BandStyleOptions Band3Style
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BandStyleOptions.BlinkSolid;
                }
                else
                {
                    return (BandStyleOptions)activeSymbol.GetBandStyle(2);
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band3Style = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == (BandStyleOptions)activeSymbol.GetBandStyle(2))
                {
                    return;
                }
                BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(2);
                if (SetBandStyle(2, (short)value))
                {
                    NotifyContainerChanged("Band3Style", oldValue, activeSymbol.GetBandStyle(2));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the style of the control's appearance in band4 when the 
        /// AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BandStyleOptions.Original)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the style of the control's appearance in band4 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
        public BandStyleOptions Band4Style
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BandStyleOptions.Original;
                }
                else
                {
                    return (BandStyleOptions)activeSymbol.GetBandStyle(3);
                }

            }
            set
            {
                if (_Initializing)
                {
                    _band4Style = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == (BandStyleOptions)activeSymbol.GetBandStyle(3))
                {
                    return;
                }
                BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(3);
                if (SetBandStyle(3, (short)value))
                {
                    NotifyContainerChanged("Band4Style", oldValue, activeSymbol.GetBandStyle(3));
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the style of the control's appearance in band5 when the 
        /// AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BandStyleOptions.Original)]
        [Browsable(false)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieve/set the style of the control's appearance in band5 when the AnimationMode property is set to AnimationModeAnalogFill or AnimationModeDiscreteFill.")]
        public BandStyleOptions Band5Style
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BandStyleOptions.Shaded;
                }
                else
                {
                    return (BandStyleOptions)activeSymbol.GetBandStyle(4);
                }
            }
            set
            {
                if (_Initializing)
                {
                    _band5Style = value;
                    return;
                }
                if (activeSymbol == null ||
                    value == (BandStyleOptions)activeSymbol.GetBandStyle(4))
                {
                    return;
                }
                BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(4);
                if (SetBandStyle(4, (short)value))
                {
                    NotifyContainerChanged("Band5Style", oldValue, activeSymbol.GetBandStyle(4));
                }
            }
        }

        /// <summary>
        /// Read/Write property that changes the color in the control associated with the breakpoint for 
        /// band 1 when the property AnimationMode is set to AnimationModeDiscreteFill or AnimationModeAnalogFill.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(false)]
        [Description("Read/Write property that retrieves/sets the color of the animation band1 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
        public Color Band1Color
        {
            get
            {
                if (activeSymbol != null)
                {
                    SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(0);
                    if (band != null)
                    {
                        return band.BandColor;
                    }
                }
                // Falls back to the default colour when there is no symbol or the band index is
                // beyond the current band count.
                return defaultValues.DefaultBand1Color;
            }
            set
            {
                if (_Initializing)
                {
                    _band1Color = value;
                    return;
                }

                SetBandColorAndNotify(0, value);
            }
        }

        /// <summary>
        /// The designer finds Reset&lt;Property&gt; methods by name and uses them for the property
        /// grid's Reset command.
        /// </summary>
        private void ResetBand1Color()
        {
            if (_Initializing)
            {
                return;
            }
            SetBandColorAndNotify(0, defaultValues.DefaultBand1Color);
        }

        /// <summary>
        /// Read/Write property that changes the color in the control associated with the breakpoint for 
        /// band 2 when the property AnimationMode is set to AnimationModeDiscreteFill or AnimationModeAnalogFill.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(false)]
        [Description("Read/Write property that retrieves/sets the color of the animation band2 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
        public Color Band2Color
        {
            get
            {
                if (activeSymbol != null)
                {
                    SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(1);
                    if (band != null)
                    {
                        return band.BandColor;
                    }
                }

                return defaultValues.DefaultBand2Color;
            }
            set
            {
                if (_Initializing)
                {
                    _band2Color = value;
                    return;
                }
                SetBandColorAndNotify(1, value);
            }
        }

        private void ResetBand2Color()
        {
            if (_Initializing)
            {
                return;
            }

            SetBandColorAndNotify(1, defaultValues.DefaultBand2Color);
        }

        /// <summary>
        /// Read/Write property that changes the color in the control associated with the breakpoint for 
        /// band 3 when the property AnimationMode is set to AnimationModeDiscreteFill or AnimationModeAnalogFill.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(false)]
        [Description("Read/Write property that retrieves/sets the color of the animation band3 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
        public Color Band3Color
        {
            get
            {
                if (activeSymbol != null)
                {
                    SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(2);
                    if (band != null)
                    {
                        return band.BandColor;
                    }
                }
                return defaultValues.DefaultBand3Color;
            }
            set
            {
                if (_Initializing)
                {
                    _band3Color = value;
                    return;
                }
                SetBandColorAndNotify(2, value);
            }
        }

        private void ResetBand3Color()
        {
            if (_Initializing)
            {
                return;
            }

            SetBandColorAndNotify(2, defaultValues.DefaultBand3Color);
        }
        /// <summary>
        /// Read/Write property that changes the color in the control associated with the breakpoint for 
        /// band 4 when the property AnimationMode is set to AnimationModeDiscreteFill or AnimationModeAnalogFill.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(false)]
        [Description("Read/Write property that retrieves/sets the color of the animation band4 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
        public Color Band4Color
        {
            get
            {
                if (activeSymbol != null)
                {
                    SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(3);
                    if (band != null)
                    {
                        return band.BandColor;
                    }
                }
                return defaultValues.DefaultBand4Color;

            }
            set
            {
                if (_Initializing)
                {
                    _band4Color = value;
                    return;
                }

                SetBandColorAndNotify(3, value);
            }
        }

        private void ResetBand4Color()
        {
            if (_Initializing)
            {
                return;
            }
            SetBandColorAndNotify(3, defaultValues.DefaultBand4Color);
        }

        /// <summary>
        /// Read/Write property that changes the color in the control associated with the breakpoint for 
        /// band 5 when the property AnimationMode is set to AnimationModeDiscreteFill or AnimationModeAnalogFill.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(false)]
        [Description("Read/Write property that retrieves/sets the color of the animation band5 when AnimationMode is set to 1 - AnimationModeAnalogFill or 2 - AnimationModeDiscreteFill")]
        public Color Band5Color
        {
            get
            {
                if (activeSymbol != null)
                {
                    SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(4);
                    if (band != null)
                    {
                        return band.BandColor;
                    }
                }
                return defaultValues.DefaultBand5Color;
            }
            set
            {
                if (_Initializing)
                {
                    _band5Color = value;
                    return;
                }

                SetBandColorAndNotify(4, value);
            }
        }

        private void ResetBand5Color()
        {
            if (_Initializing)
            {
                return;
            }
            SetBandColorAndNotify(4, defaultValues.DefaultBand5Color);
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the blinking mode of the control. When the control is in 
        /// one of the blinking modes, the control will alternate its display between two colors defined by 
        /// BlinkColor and FillColor at the rate defined by the BlinkSpeed property
        /// </summary>
        [CLSCompliant(false)]
        [Category("Animation")]
        [DefaultValue(BlinkModeOptions.NoBlink)]
        [Browsable(true)]
        [Bindable(false)]
        [Description("Read/Write property that sets the blinking mode of the control. When the control is in one of the blinking modes, the control will alternate its display between two colors defined by BlinkColor and FillColor at the rate defined by the BlinkSpeed property")]
        public BlinkModeOptions BlinkMode
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BlinkModeOptions.NoBlink;
                }
                else
                {
                    return activeSymbol.ActiveBlinkMode;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.ActiveBlinkMode)
                {
                    return;
                }

                BlinkModeOptions oldValue = activeSymbol.ActiveBlinkMode;
                // Clamps to the range 0 to 3, so out-of-range enum values snap to the nearest end.
                activeSymbol.ActiveBlinkMode = (BlinkModeOptions)(NetMisc.NetClamp((short)value, (short)BlinkModeOptions.NoBlink,
                    (short)3));
                // Drawing reads BlinkMode, so it must mirror ActiveBlinkMode.
                activeSymbol.BlinkMode = activeSymbol.ActiveBlinkMode;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("ActiveBlinkMode", oldValue, activeSymbol.ActiveBlinkMode);

                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the animation mode of the control
        /// </summary>
        [DefaultValue(AnimationModeOptions.None)]
        [CLSCompliant(false)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that sets the animation mode of the control")]
        public AnimationModeOptions AnimationMode
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.AnimationMode;
                }
                return AnimationModeOptions.None;
            }
            set
            {
                if (value == activeSymbol.AnimationMode)
                {
                    return;
                }
                // When a single fill mode is configured as visible, any animating request is
                // forced to that mode. For example, with VisibleAnimationMode set to discrete
                // fill, a request for analog fill becomes discrete fill.
                if (value != AnimationModeOptions.None)
                {
                    if (activeSymbol.VisibleAnimationMode == (long)AnimationModeOptions.AnalogColorFill
                        || activeSymbol.VisibleAnimationMode == (long)AnimationModeOptions.DiscreteColorFill
                        || activeSymbol.VisibleAnimationMode == (long)AnimationModeOptions.AnalogIntegerColorFill)
                    {
                        value = (AnimationModeOptions)activeSymbol.VisibleAnimationMode;
                    }
                }
                AnimationModeOptions oldValue = (AnimationModeOptions)(activeSymbol.AnimationMode);
                // Clamps between NonAnimating and AnimationModeAnalogIntegerFill.
                activeSymbol.AnimationMode =
                    (AnimationModeOptions)(NetMisc.NetClamp((short)value, (short)AnimationModeOptions.None,
                        (short)AnimationModeOptions.AnalogIntegerColorFill));
                activeSymbol.SetModifiedFlag();

                ClearBlinkOnResource();
                ClearBlinkOffResource();
                InvalidateEx();
                NotifyContainerChanged("AnimationMode", oldValue, activeSymbol.AnimationMode);
            }
        }

        /// <summary>
        /// Read/Write property that retrieve/set the IN USE state of the object
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [Description(" ")]
        public long SymbolHandle
        {
            get
            {
                if (activeSymbol == null)
                {
                    return 26978524L;
                }
                else
                {
                    return activeSymbol.SymbolHandle;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.SymbolHandle)
                {
                    return;
                }

                long oldValue = activeSymbol.SymbolHandle;
                activeSymbol.SymbolHandle = value;
                NotifyContainerChanged("SymbolHandle", oldValue, activeSymbol.SymbolHandle);
                ClearBlinkOnResource();
                ClearBlinkOffResource();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the background style that appears behind the control
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BackStyleOptions.Transparent)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets the background style that appears behind the control")]
        public BackStyleOptions BackStyle
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BackStyleOptions.Transparent;
                }
                return activeSymbol.BackStyle;
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.BackStyle)
                {
                    return;
                }

                BackStyleOptions oldValue = (BackStyleOptions)activeSymbol.BackStyle;
                activeSymbol.BackStyle = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("BackStyle", oldValue, activeSymbol.BackStyle);

                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Always true, so the designer always writes BackColor even when it matches the inherited
        /// default.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return true;
        }

        /// <summary>
        ///  Read/Write property that retrieves/sets the background color that appears behind the control when the
        ///  BackStyle property is set to Opaque mode
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(true)]
        [Description("Read/Write property that retrieves/sets the background color that appears behind the control when the BackStyle property is set to Opaque mode")]
        public override Color BackColor
        {
            get
            {
                if (activeSymbol == null)
                {
                    return Color.Gray;
                }
                else
                {
                    return activeSymbol.BackColor;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.BackColor)
                {
                    return;
                }

                Color oldValue = activeSymbol.BackColor;
                activeSymbol.BackColor = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("BackColor", oldValue, activeSymbol.BackColor);

                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();
                this.InvalidateEx();
            }
        }

        private struct DebugStruct
        {
            public Size size;
            public ArrayList list;
        }

        /// <summary>
        /// Read/Write property that sets the symbol drawing data from a debug description
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public DebugClass DebugData
        {
            get
            {
                return debugData;
            }
            set
            {
                if (activeSymbol == null || value == null)
                {
                    return;
                }
                debugData = value;
                // When the description yields no element list, nothing is applied and only the
                // stored DebugData changes.
                DebugStruct debug = ConvertToDebug(debugData);
                if (debug.list == null)
                {
                    return;
                }
                SetDataList(debug.list, "SwtbOnly");
                // The size from the first two fields becomes both the canvas size and the original
                // size. The aspect-ratio fitting in Size uses originalSize.
                activeSymbol.OriginalFrameworkElement.canvasSize = debug.size;
                activeSymbol.originalSize = debug.size;
                this.Invalidate();
            }
        }

        private void ResetFillColor()
        {
            FillColor = Color.DarkGreen;
        }

        /// <summary>
        ///  Read/Write property that retrieves/sets the fill color for the control. The style of fill is controlled 
        ///  by setting the FillColorMode property. This property only has an effect on the control's appearance 
        ///  when FillColorMode is set to something other than 0 - Original or 3 - Hollow. You must set 
        ///  FillColorMode to something other than 0 to have this property cause an appearance change
        /// </summary>
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets the fill color for the control. The style of fill is controlled by setting the FillColorMode property. This property only has an effect on the control's appearance when FillColorMode is set to something other than 0 - Original or 3 - Hollow. You must set FillColorMode to something other than 0 to have this property cause an appearance change")]
        public Color FillColor
        {
            get
            {
                if (activeSymbol == null)
                {
                    return Color.DarkGreen;
                }
                else
                {
                    return activeSymbol.ActiveFillColor;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.ActiveFillColor)
                {
                    return;
                }

                Color oldValue = activeSymbol.ActiveFillColor;
                activeSymbol.ActiveFillColor = value;
                // Both the active and the stored fill colour are updated. Only the blink-off cache
                // is cleared; the blink-on image is kept.
                activeSymbol.FillColor = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("FillColor", oldValue, activeSymbol.FillColor);

                ClearBlinkOffBitmap();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the mode of color fill that will be applied to the control.
        ///The color that is used is set using the FillColor property.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(FillColorModeOptions.Original)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets the mode of color fill that will be applied to the control.The color that is used is set using the FillColor property.")]
        public FillColorModeOptions FillColorMode
        {
            get
            {
                if (activeSymbol == null)
                {
                    return FillColorModeOptions.Original;
                }
                else
                {
                    return activeSymbol.ActiveFillColorMode;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.ActiveFillColorMode)
                {
                    return;
                }

                FillColorModeOptions oldValue = activeSymbol.ActiveFillColorMode;
                activeSymbol.ActiveFillColorMode = (FillColorModeOptions)
                    (NetMisc.NetClamp((short)value, (short)FillColorModeOptions.Original,
                    (short)3));
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("FillColorMode", oldValue, activeSymbol.ActiveFillColorMode);

                ClearBlinkOffBitmap();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that determines whether a Symbol Factory Standard Control's image is mirrored 
        /// on the horizontal axis (not flipped).
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(FlipOptions.None)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets a constant to whether the image is flipped in a horizontal or vertical mode or both.")]
        public FlipOptions Flip
        {
            get
            {
                if (activeSymbol == null)
                {
                    return FlipOptions.None;
                }
                return activeSymbol.Flip;
            }

            set
            {
                if (activeSymbol == null ||
                    activeSymbol.Flip == value)
                {
                    return;
                }

                // Rejects integers cast to FlipOptions that are not defined members.
                if (!Enum.IsDefined(activeSymbol.Flip.GetType(), value))
                {
                    return;
                }

                FlipOptions oldValue = activeSymbol.Flip;
                activeSymbol.Flip = value;
                NotifyContainerChanged("Flip", oldValue, activeSymbol.Flip);
                this.ClearBlinkOffResource();/*to force a redraw of a new image*/
                this.ClearBlinkOnResource(); /*to force a redraw of a new image*/

                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that sets/retrieves the color to be substituted for the FillColor while blinking
        /// occurs.
        /// </summary>
        [Category("Animation")]
        [Bindable(false)]
        [Browsable(true)]
        [Description("Read/Write property that retrieves/sets the blinking color that alternates with the FillColor when BlinkMode is set to other then BlinkModeOptions.NoBlink. If BlinkMode is set to BlinkModeOptions.NoBlink changing this property has no effect on the appearance of the control")]
        public Color BlinkColor
        {
            get
            {
                if (activeSymbol == null)
                {
                    return defaultValues.DefaultBlinkColor;
                }
                else
                {
                    return activeSymbol.BlinkColor;
                }
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.BlinkColor)
                {
                    return;
                }

                Color oldValue = activeSymbol.BlinkColor;
                activeSymbol.BlinkColor = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("BlinkColor", oldValue, activeSymbol.BlinkColor);

                // Only the blink-on cache is rebuilt for a new blink colour.
                this.ClearBlinkOnResource();
                InvalidateEx();
            }
        }

        private void ResetBlinkColor()
        {
            BlinkColor = defaultValues.DefaultBlinkColor;
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the speed at which the control blinks when the
        /// BlinkMode property is set to other then BlinkModeOptions.NoBlink.
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(BlinkSpeedOptions.Medium )]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets the speed at which the control blinks when the BlinkMode property is set to other then BlinkModeOptions.NoBlink.")]
        public BlinkSpeedOptions BlinkSpeed
        {
            get
            {
                if (activeSymbol == null)
                {
                    return BlinkSpeedOptions.Medium;
                }
                return activeSymbol.BlinkSpeed;
            }
            set
            {
                if (activeSymbol == null ||
                    value == activeSymbol.BlinkSpeed)
                {
                    return;
                }

                BlinkSpeedOptions oldValue = activeSymbol.BlinkSpeed;
                // Arbitrary numbers are snapped to the three speed options by GetBlinkSpeedRange.
                activeSymbol.BlinkSpeed = GetBlinkSpeedRange((short)value);
                NotifyContainerChanged("BlinkSpeed", oldValue, activeSymbol.BlinkSpeed);
                InvalidateEx();
            }
        }

        private bool ShouldSerializeSize()
        {
            return true;
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the size of the symbol that appears in the control
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                // Size assigned during initialization is applied by EndInit.
                if (_Initializing)
                {
                    _size = value;
                    return;
                }
                Size oldValue = base.Size;
                // With stretch on, the symbol fills the control exactly, whatever the proportions.
                if (activeSymbol != null && Stretch == true)
                {
                    activeSymbol.SymbolSize = value;
                    base.Size = value;
                    NotifyContainerChanged("Size", oldValue, value);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
                }
                else
                {
                    Size proportion;
                    // At 90 or 270 degrees the original width and height are swapped before
                    // fitting. For example, a 100x50 original rotated 90 degrees is fitted as a
                    // 50x100 shape.
                    if (Rotation == RotationOptions.Rotate90 || Rotation == RotationOptions.Rotate270)
                    {
                        proportion =
                        NetRectangle.GetAspectSize(
                            new Size()
                            {
                                Width = activeSymbol.originalSize.Height,
                                Height = activeSymbol.originalSize.Width
                            }, value);
                    }
                    else
                    {

                        proportion = NetRectangle.GetAspectSize(activeSymbol.originalSize, value);
                    }

                    if (activeSymbol != null)
                    {
                        
                        activeSymbol.SymbolSize = proportion;
                        activeSymbol.SetModifiedFlag();
                    }
                    
                    // The control always takes the requested size, even when the fitted symbol is
                    // smaller.
                    base.Size = value;
                    NotifyContainerChanged("Size", oldValue, value);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
                }
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the rotation of the object. Currently rotation is supported
        /// in 90 degree increments only
        /// </summary>
        [CLSCompliant(false)]
        [DefaultValue(RotationOptions.Rotate0)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(false)]
        [Description("Read/Write property that retrieves/sets the rotation of the object. Currently rotation is supported in 90 degree increments only")]
        public RotationOptions Rotation
        {
            get
            {
                if (activeSymbol == null)
                {
                    return RotationOptions.Rotate0;
                }
                return (RotationOptions)activeSymbol.Rotation;
            }
            set
            {
                if (activeSymbol == null)
                {
                    return;
                }

                short tmpValue;
                // Rounds to the nearest multiple of 90, with halves going away from zero: 44 gives
                // 0, 45 gives 90, 134 gives 90, and -45 gives -90.
                if ((int)value >= 0)
                {
                    tmpValue = (short)(((short)value + 45) / 90 * 90);
                }
                else
                {
                    tmpValue = (short)(((short)value - 45) / 90 * 90);
                }

                if (tmpValue == activeSymbol.Rotation)
                {
                    return;
                }



                // Only a quarter-turn change swaps the bounds. Going from 0 to 90 gives 90, from 0
                // to 270 gives 270, and from 90 to 270 gives 180, which needs no swap.
                int diffAngle = Math.Abs(tmpValue - (short)Rotation) % 360;

                if (diffAngle == 90 || diffAngle == 270)
                {
                    // swap width and height around the center of the control
                    Rectangle oldBounds = new Rectangle(this.Location, this.Size);
                    // Swaps width and height about the old centre. For example, bounds
                    // (0,0,100,50) have centre (50,25) and become (25,-25,50,100). With odd sizes,
                    // integer division can shift the result by one pixel.
                    int oldCenterX = oldBounds.X + oldBounds.Width / 2;
                    int oldCenterY = oldBounds.Y + oldBounds.Height / 2;
                    Point oldCenterPoint = new Point(oldCenterX, oldCenterY);
                    int x_left = oldCenterPoint.X - oldBounds.Height / 2;
                    int x_right = x_left + oldBounds.Height;
                    int y_bottom = oldCenterPoint.Y - oldBounds.Width / 2;
                    int y_up = y_bottom + oldBounds.Width;
                    Rectangle newBounds = new Rectangle(x_left, y_bottom, x_right - x_left, y_up - y_bottom);

                    this.SetBounds(x_left, y_bottom, x_right - x_left, y_up - y_bottom);
                    this.activeSymbol.SymbolSize = new Size(x_right - x_left, y_up - y_bottom);
                }

                short oldValue = activeSymbol.Rotation;
                activeSymbol.Rotation = tmpValue;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("Rotation", oldValue, activeSymbol.Rotation);

                this.ClearBlinkOnResource();
                this.ClearBlinkOffResource();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets a value that determines how the animation modes are displayed at 
        /// design time. If set to 3 - VisAnimationAnalogFill, then the modes are visible at design time. 
        /// If set to 0 - VisAnimationNonAnimating, then the animation modes are not visible at design time.
        /// </summary>
        [Browsable(false)]
        [Bindable(false)]
        [Category("Animation")]
        [Description("")]
        public long VisibleAnimationMode
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.VisibleAnimationMode;
                }
                else
                {
                    return visibleAnimationMode;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.VisibleAnimationMode)
                {
                    return;
                }

                if (config == null)
                {
                    FillConfig();
                }
                // The value is applied only when AllowPropertyPageRuntime is "1". A missing key
                // reads as null and the value is ignored.
                string data = config.GetItemValue("AllowPropertyPageRuntime");
                if (data != "1") //do not allow user property page to be shown at runtime
                {
                    return;
                }
                activeSymbol.VisibleAnimationMode = value;
            }
        }

        /// <summary>
        /// Read/Write property that retrieves/sets the analog integer value that is used to control the object's 
        /// appearance when AnimationMode is set to 3 - AnimationModeAnalogIntegerFill
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieves/sets the analog integer value in the control that is used to control the Analog Color Fill animations ")]
        public short AnalogIntValue1
        {
            get
            {
                if (activeSymbol == null)
                {
                    return 0;
                }
                else
                {
                    return activeSymbol.AnalogIntValue1;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.AnalogIntValue1)
                {
                    return;
                }

                // Ignored unless the symbol is in analog integer fill mode.
                if (activeSymbol.AnimationMode != AnimationModeOptions.AnalogIntegerColorFill)
                {
                    return;
                }

                int oldBand = activeSymbol.GetBandFromValue(activeSymbol.AnalogIntValue1);
                short oldValue = activeSymbol.AnalogIntValue1;
                activeSymbol.SetAnalogValue(0, value);
                // Stores back whatever value the engine kept for index 0.
                activeSymbol.AnalogIntValue1 = (short)activeSymbol.GetAnalogValue(0);
                activeSymbol.SetModifiedFlag();
                int newBand = activeSymbol.GetBandFromValue(activeSymbol.AnalogIntValue1);
                // The cached images are rebuilt only when the value crosses into another band.
                // Within a band, an ordinary repaint is enough.
                if (newBand != oldBand)
                {
                    this.ClearBlinkOnResource(); /*to force a redraw of a new image*/
                    this.ClearBlinkOffResource(); /*to force a redraw of a new image*/
                    Invalidate();
                }
                NotifyContainerChanged("AnalogIntValue1", oldValue, activeSymbol.AnalogIntValue1);
            }
        }

		/// <summary>
		/// Read/Write property that retrieves/sets the analog value that is used to control the object's 
		/// appearance when AnimationMode is set to AnimationModeAnalogFill
		/// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        [Category("Animation")]
        [Bindable(true)]
        [Description("Read/Write property that retrieves/sets the analog value in the control that is used to control the Analog Color Fill animations ")]
        public double AnalogValue1
        {
            get
            {
                if (activeSymbol == null)
                {
                    return 0;
                }
                else
                {
                    return activeSymbol.GetAnalogValue(0);
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.GetAnalogValue(0))
                {
                    return;
                }

                // As with the integer value, the caches are dropped only on a band change. This
                // setter, however, always invalidates.
                int oldBand = activeSymbol.GetBandFromValue(activeSymbol.GetAnalogValue(0));
                double oldValue = activeSymbol.GetAnalogValue(0);
                activeSymbol.SetAnalogValue(0, value);
                activeSymbol.SetModifiedFlag();
                int newBand = activeSymbol.GetBandFromValue(activeSymbol.GetAnalogValue(0));
                if (newBand != oldBand)
                {
                    this.ClearBlinkOnResource(); /*to force a redraw of a new image*/
                    this.ClearBlinkOffResource(); /*to force a redraw of a new image*/
                }
                NotifyContainerChanged("AnalogValue1", oldValue, activeSymbol.GetAnalogValue(0));
                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that changes the specified field in the Symbol Factory Standard Control object's
        /// cached user fields. There are three user fields (UserNote1, UserNote2, UserNote3).
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Browsable(true)]
        [Bindable(true)]
        [Description("Sets/Gets User note")]
        public string UserNote1
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.UserNote1;
                }
                else
                {
                    return defaultValues.DefaultUserNote1;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.UserNote1)
                {
                    return;
                }
                string oldValue = activeSymbol.UserNote1;
                activeSymbol.UserNote1 = value;
                activeSymbol.SetModifiedFlag();
                InvalidateEx();
                NotifyContainerChanged("UserNote1", oldValue, activeSymbol.UserNote1);
            }
        }

        /// <summary>
        /// Read/Write property that changes the specified field in the Symbol Factory Standard Control object's
        /// cached user fields. There are three user fields (UserNote1, UserNote2, UserNote3).
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Browsable(true)]
        [Bindable(true)]
        [Description("Sets/Gets User note")]
        public string UserNote2
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.UserNote2;
                }
                else
                {
                    return defaultValues.DefaultUserNote2;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.UserNote2)
                {
                    return;
                }
                string oldValue = activeSymbol.UserNote2;
                activeSymbol.UserNote2 = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("UserNote2", oldValue, activeSymbol.UserNote2);
                InvalidateEx();
            }
        }

        /// <summary>
        /// Read/Write property that changes the specified field in the Symbol Factory Standard Control object's
        /// cached user fields. There are three user fields (UserNote1, UserNote2, UserNote3).
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Browsable(true)]
        [Bindable(true)]
        [Description("Sets/Gets User note")]
        public string UserNote3
        {
            get
            {
                if (activeSymbol != null)
                {
                    return activeSymbol.UserNote3;
                }
                else
                {
                    return defaultValues.DefaultUserNote3;
                }
            }
            set
            {
                if (activeSymbol == null || value == activeSymbol.UserNote3)
                {
                    return;
                }
                string oldValue = activeSymbol.UserNote3;
                activeSymbol.UserNote3 = value;
                activeSymbol.SetModifiedFlag();
                NotifyContainerChanged("UserNote3", oldValue, activeSymbol.UserNote3);
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets/sets the site of the control; setting it reads the configuration
        /// and applies the design time animation setting.
        /// </summary>
        [Browsable(false)]
        [Bindable(false)]
        [Category("Animation")]
        [Description("")]
        public override ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                // The designer assigns Site when it attaches the control. That is when the config
                // is read and design-time animation is switched on or off.
                base.Site = value;
                configData = GetConfig();
                /*allow the site to be set*/
                SetDisableDesignAnimation();
            }
        }

        /// <summary>
        /// Overriden inherited method that is used to draw the control onscreen and at design time. 
        /// This function does not need to be called by the user
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn while initializing or after disposal.
            if (_Initializing || activeSymbol == null)
            {
                return;
            }
            // Any exception during drawing is swallowed, so a failure leaves the control blank
            // instead of breaking the paint cycle.
            try
            {
                // The license is checked once per process, on the first paint of any instance.
                if (!isLicSet)
                {
                    activeSymbol.IsDemo = this.CheckLicense();
                }
                else if (IsDemo != null)
                    activeSymbol.IsDemo = (bool)IsDemo;
                DrawCachedBitmap(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Method to redraw the symbol cache image
        /// </summary>
        /// <param name="e">Paint event args is param is Paint event args of the control</param>
        private void DrawCachedBitmap(PaintEventArgs e)
        {


            Rectangle rec;



            /* setting the rectangle for the drawing area */
            rec = e.ClipRectangle;
            // An empty clip falls back to the full symbol rectangle from the origin.
            if (e.ClipRectangle.IsEmpty)
            {
                rec = new Rectangle(new Point(0, 0), activeSymbol.SymbolSize);
            }

            if (activeSymbol.BlinkMode != BlinkModeOptions.NoBlink && activeSymbol.BlinkStateOn == true)
            {//drawing in the ON state of blinking cycle	
                // A missing blink-on image is rendered on demand, together with its region.
                if (blinkOnBitmap == null)
                {
                    SetNewRegion(true, false);
                }
                if (blinkOnRegion != null)
                {
                    // The control receives a clone because the cached region is disposed whenever
                    // the cache is cleared.
                    this.Region = ((Region)blinkOnRegion.Clone());
                }

                if (blinkOnBitmap != null)
                {
                    e.Graphics.DrawImage(blinkOnBitmap, rec, rec,
                        System.Drawing.GraphicsUnit.Pixel);
                }
            }
            else
            {//drawing in the OFF state of blinking cycle

                if (blinkOffBitmap == null)
                {
                    // Rebuilding the off image forces the blink state off, so the next phase
                    // starts from on.
                    activeSymbol.BlinkStateOn = false;
                    SetNewRegion(true, true);
                }
                else if (activeSymbol.BlinkMode == BlinkModeOptions.Invisible && this.BackStyle == BackStyleOptions.Transparent)
                {
                    // For a transparent outline blink, the off phase clips the control to a single
                    // pixel at the origin.
                    this.Region = new Region(new Rectangle(new Point(0, 0), new Size(1, 1)));
                }
                else if (this.BackStyle == BackStyleOptions.Transparent)
                {
                    this.Region = ((Region)blinkOffRegion.Clone());
                }

                if (blinkOffBitmap != null)
                {
                    e.Graphics.DrawImage(blinkOffBitmap, rec, rec,
                        System.Drawing.GraphicsUnit.Pixel);
                }
            }

            // The demo overlay is drawn only at run time, never in the designer.
            if (activeSymbol.IsDemo && base.DesignMode == false)
            {
                activeSymbol.DrawDemo(e.Graphics, e.ClipRectangle);
            }
        }


        /// <summary>
        /// Method sets the new region and background bitmap
        /// </summary>
        /// <param name="createBitmap"></param>
        /// <param name="isBlinkOff"></param>      
        private void SetNewRegion(bool createBitmap, bool isBlinkOff)
        {
            try
            {
                Bitmap newBitmap = null;
                Region newRegion = null;
                if (createBitmap)
                {
                    // Returning early when no bitmap was produced leaves the previous region in
                    // place.
                    newBitmap = GetTransparentBitmap();
                    if (newBitmap == null)
                    {
                        return;
                    }
                    if (isBlinkOff)
                    {
                        if (blinkOffBitmap != null)
                        {
                            blinkOffBitmap.Dispose();
                        }
                        blinkOffBitmap = newBitmap;
                    }
                    else
                    {
                        if (blinkOnBitmap != null)
                        {
                            blinkOnBitmap.Dispose();
                        }
                        blinkOnBitmap = newBitmap;
                    }
                }

                // An opaque background clips to the whole control rectangle.
                if (this.BackStyle == BackStyleOptions.Opaque)
                {
                    if (newRegion != null)
                    {
                        newRegion.Dispose();
                    }
                    newRegion = new Region(new Rectangle(new Point(0, 0), this.Size));
                }
                else
                {
                    // The region comes from the magenta-backed bitmap that GetTransparentBitmap
                    // fills. That bitmap must therefore be rendered first; with createBitmap
                    // false, the previous background is reused.
                    newRegion = GetRegion(backgroundBitmap, Color.Magenta);
                    if (newRegion == null)
                    {
                        return;
                    }
                }



                if (isBlinkOff)
                {
                    if (blinkOffRegion != null)
                    {
                        blinkOffRegion.Dispose();
                    }
                    blinkOffRegion = newRegion;

                }
                else
                {
                    if (blinkOnRegion != null)
                    {
                        blinkOnRegion.Dispose();
                    }

                    blinkOnRegion = newRegion;
                }

                // The control gets its own copy, so disposing the cached region later does not
                // affect it.
                Region clone = ((Region)newRegion.Clone());
                this.Region = clone;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clears the blink off resources of this symbol i.e blinkoffRegion and blinkoffBitmap
        /// </summary>
        private void ClearBlinkOffResource()
        {
            ClearBlinkOffBitmap();
            ClearBlinkOffRegion();
        }

        /// <summary>
        /// Clears blink off cache bitmap.
        /// </summary>
        private void ClearBlinkOffBitmap()
        {
            if (blinkOffBitmap != null)
            {
                blinkOffBitmap.Dispose();
                blinkOffBitmap = null;
            }
        }

        /// <summary>
        /// Clears blink off cache region.
        /// </summary>
        private void ClearBlinkOffRegion()
        {
            if (blinkOffRegion != null)
            {
                blinkOffRegion.Dispose();
                blinkOffRegion = null;
            }
        }

        /// <summary>
        /// Clears the blink On resources of this symbol i.e blinkonRegion and blinkonBitmap
        /// </summary>
        private void ClearBlinkOnResource()
        {
            ClearBlinkOnBitmap();
            ClearBlinkOnRegion();
        }

        /// <summary>
        /// Clears blink on cache bitmap.
        /// </summary>
        private void ClearBlinkOnBitmap()
        {
            if (blinkOnBitmap != null)
            {
                blinkOnBitmap.Dispose();
                blinkOnBitmap = null;
            }
        }

        /// <summary>
        /// Clears blink on cache region.
        /// </summary>
        private void ClearBlinkOnRegion()
        {
            if (blinkOnRegion != null)
            {
                blinkOnRegion.Dispose();
                blinkOnRegion = null;
            }
        }

        /// <summary>
        /// Method returns the region from the given source bitmap and color.
        /// </summary>
        /// <param name="sourceBitmap">backgroundBitmap of this symbol on which the region is to be drawn</param>
        /// <param name="color">transparent color</param>
        /// <returns>returns the region to be drawn</returns>
        private Region GetRegion(Bitmap sourceBitmap, Color color)
        {
            // Rebuilt with FromArgb so it compares equal to GetPixel results. Color equality also
            // compares the known-colour state, so Color.Magenta itself never equals a pixel read
            // back.
            Color keyColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B) ;

            Region region = new Region();
            region.MakeEmpty();
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            bool inRun = false;
            int height = sourceBitmap.Height;
            int width = sourceBitmap.Width;
            // Scans row by row and adds each run of non-key pixels as a one-pixel-high rectangle.
            // For example, opaque pixels 2 to 5 on row 3 add (2,3,4,1).
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (inRun == false)
                    {
                        if (sourceBitmap.GetPixel(x, y) != keyColor)
                        {
                            inRun = true;
                            rectangle.X = x;
                            rectangle.Y = y;
                            rectangle.Height = 1;

                        }
                        continue;
                    }
                    else
                    {
                        if (sourceBitmap.GetPixel(x, y) == keyColor)
                        {
                            inRun = false;
                            rectangle.Width = x - rectangle.X;
                            region.Union(rectangle);
                        }
                    }
                }   //for (x)
                // A run that reaches the end of the row is closed at the bitmap width.
                if (inRun == true)
                {
                    inRun = false;
                    rectangle.Width = sourceBitmap.Width - rectangle.X;
                    region.Union(rectangle);
                }
            }//for (y)
            return region;
        } //end of function

        /// <summary>
        /// Draws the symbol into a new bitmap and fills the background bitmap used for the region
        /// </summary>
        /// <returns>the drawn bitmap</returns>
        private Bitmap GetTransparentBitmap()
        {

            Graphics graphics = this.CreateGraphics();
            if (backgroundBitmap != null)
            {
                backgroundBitmap.Dispose();
            }

            backgroundBitmap = new Bitmap(this.Width, this.Height ,graphics);
            Graphics bmpGraphics = Graphics.FromImage(backgroundBitmap);

            // Magenta is the key colour. Any pixel the symbol itself draws in pure magenta also
            // becomes a hole in the region.
            bmpGraphics.Clear(Color.Magenta);
            Bitmap cacheBmp = new Bitmap(this.Width, this.Height, graphics);
            Graphics cacheGraphics = Graphics.FromImage(cacheBmp);

            if (this.BackStyle == BackStyleOptions.Opaque)
            {
                this.BackColor = activeSymbol.BackColor;
                SolidBrush solidBrush = new SolidBrush(this.BackColor);
                cacheGraphics.FillRectangle(solidBrush, base.ClientRectangle);
                solidBrush.Dispose();
            }

            if (activeSymbol != null)
            {
                activeSymbol.Draw(cacheGraphics, base.ClientRectangle, false);
            }

            // Pixels the symbol leaves fully transparent keep the magenta underneath and end up
            // outside the region.
            bmpGraphics.DrawImageUnscaled(cacheBmp, 0, 0);

            graphics.Dispose();//make sure these graphics are disposed
            cacheGraphics.Dispose();
            bmpGraphics.Dispose();

            // The caller owns the returned bitmap. backgroundBitmap stays with the control and is
            // replaced on the next call.
            return cacheBmp;
        }

        /// <summary>
        /// Method checks whether the runtime is in the licensed mode or not.
        /// </summary>
        /// <returns></returns>
        private bool CheckLicense()
        {
			// Once IsDemo is non-null the license is not queried again.
			if(IsDemo == null)
			{
				string appname;
				if(base.DesignMode)
				{
					appname = "237120" ;
				}
				else
				{
					appname = "237120" ;
				}
				
				SecurityBlanket security;
				NetSecurityBlanket.SecurityBlanket.CurrentMode mode ;
				
				if(base.DesignMode)
				{
					mode = NetSecurityBlanket.SecurityBlanket.CurrentMode.DesignTime ;
				}
				else
				{
					mode = NetSecurityBlanket.SecurityBlanket.CurrentMode.RunTime ;			
				}
				security = new SecurityBlanket(appname,mode) ;
				NetSecurityBlanket.SecurityBlanket.SecurityMode securityMode = security.GetMode ;
				// Only the Licensed mode clears demo mode. Any other result leaves
				// activeSymbol.IsDemo unchanged.
				if(securityMode == SecurityBlanket.SecurityMode.Licensed)
				{
					IsDemo = false ;
					activeSymbol.IsDemo = false ;
				}
			}
            isLicSet = true;
            return activeSymbol.IsDemo;
        }
        /// <summary>
        /// Overriden inherited method that is used to draw the control background
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // With a transparent back style no background is painted; the region clipping lets the
            // parent show through.
            if (this.BackStyle == BackStyleOptions.Opaque)
            {
                this.BackColor = activeSymbol.BackColor;
                SolidBrush solidBrush = new SolidBrush(this.BackColor);
                pevent.Graphics.FillRectangle(solidBrush, pevent.ClipRectangle);
                base.OnPaintBackground(pevent);
                solidBrush.Dispose();
            }
        }

        /// <summary>
        /// Method returns the correct blink speed given by the blink speed.
        /// Blink speed is set to slower,medium or fastest depending upon its value
        /// </summary>
        /// <param name="speed">blink speed</param>
        /// <returns>returns the correct blink speed</returns>
        private BlinkSpeedOptions GetBlinkSpeedRange(short speed)
        {
            // The speed is a half-period in ms: 700 or less maps to fast, speeds up to Medium's
            // value map to medium, and anything above maps to slow.
            if (speed <= 700)
            {
                return BlinkSpeedOptions.Fast;
            }
            else if (speed > 700 &&
                speed <= (short)BlinkSpeedOptions.Medium)
            {
                return BlinkSpeedOptions.Medium;
            }
            else
            {
                return BlinkSpeedOptions.Slow;
            }
        }

        /// <summary>
        /// Method actually invalidates the control on size changed
        /// </summary>
        private void StandardControl_SizeChanged(object sender, EventArgs e)
        {
            // Assigns the same size again to the base control. Unlike the Size setter, this does
            // not refit the symbol.
            base.Size = Size;
            this.ClearBlinkOnResource();
            this.ClearBlinkOffResource();
            /*
             * the Invalidate function does a double redraw of this resource 
             * consequenly the OnPaint function is executed twice, everytime, 
             * this control changes size
             */
            this.Invalidate();
        }

        /// <summary>
        /// Method to check whether the symbol proportions is kept at 1:1 or not
        /// </summary>
        /// <param name="newSize">new size of the control</param>
        /// <returns>returns the aspect size</returns>
        private Size GetNewAspectSize(Size newSize)
        {
            Size proportion;
            // Same fitting as the non-stretch branch of the Size setter, including the width and
            // height swap at 90 and 270 degrees.
            if (Rotation == RotationOptions.Rotate90 || Rotation == RotationOptions.Rotate270)
            {
                proportion =
                    NetRectangle.GetAspectSize(
                    new Size() { Width = activeSymbol.originalSize.Height, Height = activeSymbol.originalSize.Width },
                    newSize);
            }
            else
            {
                proportion = NetRectangle.GetAspectSize(activeSymbol.originalSize, newSize);
            }

            if (activeSymbol != null)
            {
                activeSymbol.SymbolSize = proportion;
                activeSymbol.SetModifiedFlag();
            }

            return proportion;
        }

        /// <summary>
        /// Method to fill the cofigration - Protected Access
        /// </summary>
        private void FillConfig()
        {
            // Fills the shared configData as well as this instance's config.
            if (config == null)
            {
                configData = GetConfig();
                config = configData;
            }
        }

        /// <summary>
        /// Method invalidates the this control and also sends a call back notification
        /// </summary>
        private void RedrawSymbol()
        {
            // A band change reported by the engine invalidates both cached images before the
            // repaint.
            if (activeSymbol != null && activeSymbol.IsBandValueChanged)
            {
                activeSymbol.IsBandValueChanged = false;
                ClearBlinkOnResource();
                ClearBlinkOffResource();
            }

            // Invalidate(false) repaints this control only, not its child controls.
            Invalidate(false);
        }

        /// <summary>
        /// Method invalidates this control
        /// </summary>
        private void InvalidateEx()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Method returns the ArrayList of the element
        /// </summary>
        /// <param name="code">specific code to get the appropriate ArrayList</param>
        /// <returns></returns>
        internal ArrayList GetDataList(string code)
        {
            if (code == "SwtbOnly" && activeSymbol != null)
            {
                if (activeSymbol.OriginalFrameworkElement != null)
                {
                    return activeSymbol.OriginalFrameworkElement.ElementList;
                }
            }
            return null;
        }
        /// <summary>
        /// Method sets the Data List of the specified element
        /// </summary>
        /// <param name="list">ArrayList to set</param>
        /// <param name="code">specific code to get the appropriate ArrayList</param>
        internal void SetDataList(ArrayList list, string code)
        {
            if (code == "SwtbOnly" && activeSymbol != null)
            {
                if (activeSymbol.OriginalFrameworkElement == null)
                {
                    activeSymbol.OriginalFrameworkElement = new NetXamlParser();
                }
                activeSymbol.OriginalFrameworkElement.ElementList = list;
            }
        }

        /// <summary>
        /// Method is thrown when the location of control is changed
        /// </summary>
        private void StandardControl_LocationChanged(object sender, EventArgs e)
        {
            InvalidateEx();
        }

        /// <summary>
        /// Lets mouse clicks pass through the control when click transparency is on
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (ClickTransparencyOn)
            {
                if (!DesignMode)
                {
                    // WM_NCHITTEST
                    if (m.Msg == 0x84)
                    {
                        // Returning HTTRANSPARENT (-1) for WM_NCHITTEST makes Windows send the
                        // mouse input to the window beneath, provided it belongs to the same
                        // thread. Clicks still reach the control in the designer.
                        // Only the low 32 bits hold the position, so a 64-bit value is cut down
                        // to them rather than checked.
                        int lpar = unchecked((int)m.LParam.ToInt64());
                        // x=lpar & 0xFF, y=lpar >> 16
                        Point clientPos = new Point(lpar & 0xFF, lpar >> 16);
                        m.Result = new IntPtr(-1);
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Method shows the Proprty Page of Standard colntrol
        /// </summary>
        /// <param name="controlString">to check from which control is the property page called</param>
        public void ShowPropertyPage(string controlString)
        {
            showpropertypage(controlString);
        }

        /// <summary>
        /// Method shows the property page of the standard control
        /// </summary>
        /// <param name="controlString">to check from which control is the property page called</param>
        private void showpropertypage(string controlString)
        {
            // The page is shown only for the "SwtbOnly" code when the config has
            // AllowPropertyPageRuntime set to "1".
            if (config == null)
            {
                FillConfig();
            }
            string data = config.GetItemValue("AllowPropertyPageRuntime");
            if (controlString == "SwtbOnly" && data == "1")
            {
                PropertyDesigner designer = new PropertyDesigner() ;
	                
                EventArgs e = new EventArgs() ;
                designer.ShowPropertyPage(this, this, e, "SwtbOnly");
            }
        }

        /// <summary>
        /// Method gets the configuration i.e read the config file
        /// </summary>
        /// <returns>returns the symbol configration</returns>
        internal SymbolConfig GetConfig()
        {
            try
            {
                // After the first call this returns the shared configData, or an empty config when
                // configData is null.
                if (isConfigDone)
                {/* we can save cycles by doing this only once and storing the result*/
                    if (configData == null)//Addtional code for security
                    {
                        return new SymbolConfig();
                    }
                    else
                    {
                        return configData;
                    }
                }
                // When no designer service is available, the directory comes from the AppDomain
                // base directory instead.
                string configPath = GetComponentPath();
                if (configPath == null)
                {
                    configPath = Application.StartupPath;
                }

                /*The config file is stored next to the component*/
                configPath += @"\SymbolFactoryDotNet.Config";

                /*The next time we do this we will just get it out of the cache so set the flag on*/
                isConfigDone = true;

                // Any exception while reading yields null.
                return SymbolConfig.ReadConfig(configPath);
            }
            catch (System.Exception)
            {
                return null;
            }

        } //End of the Function GetConfig


        /// <summary>
        /// Returns the path of component i.e. path where the control is located
        /// </summary>
        /// <returns></returns>
        internal string GetComponentPath()
        {
            string assemblyPath = "";
            ITypeResolutionService rs = (ITypeResolutionService)
                GetService(typeof(ITypeResolutionService));
            Type type = typeof(StandardControl);
            if (rs != null)
            {
                // In the designer, the assembly path comes from the type-resolution service.
                assemblyPath = Path.GetDirectoryName(rs.GetPathOfAssembly(type.Assembly.GetName()));
            }
            else
            {   //may rase problem in case of runtime as field access is not considered 
                Assembly assembly = Assembly.GetAssembly(GetType());
                if (assembly != null)
                {
                    assemblyPath = AppDomain.CurrentDomain.BaseDirectory;
                }
            }
            // A trailing forward slash is removed before the config file name is appended.
            if (assemblyPath != null && assemblyPath.EndsWith("/"))
            {
                assemblyPath = assemblyPath.TrimEnd("/".ToCharArray());
            }
            return assemblyPath;
        }//end

        /// <summary>
        ///  Method Sets the configuration values read from config file
        /// </summary>
        private void SetConfigValues()
        {
            // The config's padding applies only when no padding was set explicitly, whether by
            // code or by EndInit.
            if (!isDefaultPaddingSet)
            {
                SetDefaultPadding();
            }
            SetDefaultVisibleAnimationMode();
            SetConfigAnimationValues();
        }

        /// <summary>
        ///  Method sets the Disable of the symbol in design mode
        /// </summary>
        private void SetDisableDesignAnimation()
        {
            if (config == null)
            {/*have to check this to see is it's already done*/
                FillConfig();
            }
            {/*start of the block where we can read the config file*/
                string str = config.GetItemValue("DisableDesignAnimation");
                if (str == null || activeSymbol == null)
                {
                    return;
                }

                // Convert.ToInt16 throws on non-numeric text, and nothing here catches it.
                short num = Convert.ToInt16(str, 10);
                if (base.DesignMode == true && num != 0)
                {
                    // Animation is disabled only in design mode when the config value is non-zero.
                    activeSymbol.DisableAnimation = true;
                }
                else
                {
                    activeSymbol.DisableAnimation = false;
                }
            }
        }

        /// <summary>
        ///  Method sets the default padding of this control
        /// </summary>
        private void SetDefaultPadding()
        {

            if (config == null)
            {/*have to check this to see is it's already done*/
                FillConfig();
            }
            {/*start of the block where we can read the config file*/

                string str = config.GetItemValue("DefaultPadding");
                if (str == null || activeSymbol == null)
                {
                    return;
                }

                short num = Convert.ToInt16(str, 10);
                this.Padding = num;
            }
        }

        /// <summary>
        /// Method sets the default visible animation mode
        /// </summary>
        private void SetDefaultVisibleAnimationMode()
        {
            if (config == null)
            {
                FillConfig();
            }
            string str = config.GetItemValue("VisibleAnimationMode");

            if (activeSymbol == null)
            {
                return;
            }
            if (str == null)
            {
                // A missing entry falls back to 99, the same value the field starts with.
                this.VisibleAnimationMode = (long)VisibleAnimationModeOptions.DefaultVisible;
                return;
            }

            long num = Convert.ToInt64(str, 10);
            this.VisibleAnimationMode = num;

        }

        /// <summary>
        ///  Method Sets the configration of animation mode settings
        /// </summary>
        internal void SetConfigAnimationValues()
        {
            if (config == null)
            {
                FillConfig();
            }
            if (activeSymbol == null)
            {
                return;
            }
            string str = config.GetItemValue("AnimationModeCaptionText");
            if (str != null)
            {
                activeSymbol.AnimationModeCaptionText = str;
            }
            str = config.GetItemValue("AnalogColorFillModeText");
            if (str != null)
            {
                activeSymbol.AnalogColorFillModeText = str;
            }
            str = config.GetItemValue("DiscreteColorFillModeText");
            if (str != null)
            {
                activeSymbol.DiscreteColorFillModeText = str;
            }
            str = config.GetItemValue("AnalogIntColorFillModeText");
            if (str != null)
            {
                activeSymbol.AnalogIntegerColorFillModeText = str;
            }


            str = config.GetItemValue("HideBandCount");
            if (str != null)
            {
                // Hide flags can only be turned on from the config. A zero value leaves the
                // current setting unchanged.
                int num = Convert.ToInt16(str, 10);
                if (num != 0)
                {
                    activeSymbol.HideBandCount = true;
                }
            }

            str = config.GetItemValue("HideAnalogColorFillNotes");
            if (str != null)
            {
                int num = Convert.ToInt16(str, 10);
                if (num != 0)
                {
                    activeSymbol.HideAnalogColorFillNotes = true;
                }
            }

            str = config.GetItemValue("HideDiscreteColorFillNotes");
            if (str != null)
            {
                int num = Convert.ToInt16(str, 10);
                if (num != 0)
                {
                    activeSymbol.HideDiscreteColorFillNotes = true;
                }
            }
            str = config.GetItemValue("HideAnalogIntegerColorFillNotes");
            if (str != null)
            {
                int num = Convert.ToInt16(str, 10);
                if (num != 0)
                {
                    activeSymbol.HideAnalogIntegerColorFillNotes = true;
                }
            }
        }//end

        /// <summary>
        /// Sets the color of a band and notifies the container
        /// </summary>
        /// <param name="index">band index</param>
        /// <param name="newValue">new band color</param>
        /// <returns>returns true if the color is set else returns false</returns>
        private bool SetBandColorAndNotify(int index, Color newValue)
        {
            // Indices at or beyond the symbol's current band count are rejected without
            // notification.
            if (index < 0 || index >= activeSymbol.BandCount)
            {
                return false;
            }

            if (newValue == activeSymbol.GetBandColor(index))
            {
                return false;
            }

            Color oldBandColor = Color.Transparent;
            SymbolFactoryNetEngine.Band band = activeSymbol.GetBand(index);
            if (band != null)
            {
                oldBandColor = band.BandColor;
            }

            activeSymbol.SetBandColor(index, newValue);
            // When the band is missing, the old colour reported to the container falls back to the
            // default for that band.
            switch (index)
            {
                case 0:
                    if (band == null)
                    {
                        oldBandColor = defaultValues.DefaultBand1Color;
                    }
                    NotifyContainerChanged("Band1Color", oldBandColor, newValue);
                    break;
                case 1:
                    if (band == null)
                    {
                        oldBandColor = defaultValues.DefaultBand2Color;
                    }
                    NotifyContainerChanged("Band2Color", oldBandColor, newValue);
                    break;
                case 2:
                    if (band == null)
                    {
                        oldBandColor = defaultValues.DefaultBand3Color;
                    }
                    NotifyContainerChanged("Band3Color", oldBandColor, newValue);
                    break;
                case 3:
                    if (band == null)
                    {
                        oldBandColor = defaultValues.DefaultBand4Color;
                    }
                    NotifyContainerChanged("Band4Color", oldBandColor, newValue);
                    break;
                case 4:
                    if (band == null)
                    {
                        oldBandColor = defaultValues.DefaultBand5Color;
                    }
                    NotifyContainerChanged("Band5Color", oldBandColor, newValue);
                    break;
            }
            activeSymbol.SetModifiedFlag();
            InvalidateEx();

            return true;
        }

        /// <summary>
        /// Method sets the discrete value at the given index
        /// </summary>
        /// <param name="index">index where the property is to be set</param>
        /// <param name="newValue">discrete value</param>
        /// <returns>returns true if the value is set successfully else returns false</returns>
        private bool SetDiscreteValue(int index, bool newValue)
        {
            // There are always exactly five discrete values, indices 0 to 4, whatever the band
            // count.
            if (index < 0 || index >= 5)
            {
                return false;
            }
            if (newValue == activeSymbol.GetDiscreteValue(index))
            {
                return false;
            }

            activeSymbol.SetDiscreteValue(index, newValue) ;

            this.activeSymbol.SetModifiedFlag();
            this.InvalidateEx();
            return true;
        }

        /// <summary>
        /// Method sets the band style at a given index
        /// </summary>
        /// <param name="index">index where the style is to be set</param>
        /// <param name="newValue">band style</param>
        /// <returns>returns true if the style is set else returns false</returns>
        private bool SetBandStyle(int index, Int16 newValue)
        {
            if (index < 0 || index >= activeSymbol.BandCount)
            {
                return false;
            }

            if (newValue == activeSymbol.GetBandStyle(index))
            {
                return false;
            }
            activeSymbol.SetBandStyle(index, newValue);
            this.activeSymbol.SetModifiedFlag();
            this.InvalidateEx();

            return true;
        }

        /// <summary>
        /// Method Sets the integer breakpoint at a given index
        /// </summary>
        /// <param name="index">index where the breakpoint is to be set</param>
        /// <param name="newValue">breakpoint Value</param>
        /// <returns>returns true if the breakpoint is set else returns false</returns>
        private bool SetBandIntBreakpoint(int index, int newValue)
        {
            if (index < 0 || index >= activeSymbol.BandCount)
            {
                return false;
            }

            if (newValue == activeSymbol.GetBandIntBreakpoint(index))
            {
                return false;
            }

            activeSymbol.SetBandIntBreakpoint(index, newValue);
            this.activeSymbol.SetModifiedFlag();
            this.InvalidateEx();

            return true;
        }

        /// <summary>
        /// Method Notifies back the container about the value changed
        /// </summary>
        /// <param name="propertyName">Property which has been changed</param>
        /// <param name="oldValue">Old property Value</param>
        /// <param name="newValue">New property Value</param>
        private void NotifyContainerChanged(string propertyName, object oldValue, object newValue)
        {
            // Notifies the designer so the change is serialized and can be undone. At run time
            // there is no change service, so nothing happens.
            IComponentChangeService changeService =
                (IComponentChangeService)GetService(typeof(IComponentChangeService));

            PropertyDescriptorCollection PDC =
                    TypeDescriptor.GetProperties(this);

            PropertyDescriptor propDesc = null;
            if (PDC != null)
            {
                propDesc = PDC.Find(propertyName, false);
            }

            if (changeService != null)
            {
                changeService.OnComponentChanged(this, propDesc,
                    oldValue, newValue);
            }
        }// End of the Function NotifyContainerChanged

        /// <summary>
        /// Method sets the band breakpoint
        /// </summary>
        /// <param name="index">index where the band breakpoint is to be set</param>
        /// <param name="newValue">band breakpoint Value</param>
        /// <returns>returns true if the band is set else returns false</returns>
        private bool SetBandBreakpoint(int index, double newValue)
        {
            if (index < 0 || index >= activeSymbol.BandCount)
            {
                return false;
            }
            if (newValue == activeSymbol.GetBandBreakpoint(index))
            {
                return false;
            }
            activeSymbol.SetBandBreakpoint(index, newValue);
            this.activeSymbol.SetModifiedFlag();
            this.InvalidateEx();

            return true;
        }

        /// <summary>
        /// Method sets the symbol to the specified Category path, Category Name and code
        /// </summary>
        /// <param name="CategoryName">name of the category</param>
        /// <param name="CategoryHandle">category handle</param>
        /// <param name="code">specific code</param>
        /// <return>returns 1 if the symbol set successfully else -1 </return>
        public int SetSymbol(string CategoryName, long CategoryHandle, string code)
        {
            return setsymbol(CategoryName, CategoryHandle, code);
        }

        /// <summary>
        /// Method sets the symbol to the specified Category path, Category Name and code
        /// </summary>
        /// <param name="CategoryName">name of the category</param>
        /// <param name="CategoryHandle">category handle</param>
        /// <param name="code">specific code</param>
        /// <return>returns 1 if the symbol set successfully else -1 </return>
        private int setsymbol(string CategoryName, long CategoryHandle, string code)
        {
			int RESULT_FAILURE = -1;
			int RESULT_SUCCESS = 1;
            // Requires the "SwtbOnly" code, a non-empty name and a positive handle; otherwise the
            // result is -1.
            if (code != "SwtbOnly")
            {
                return RESULT_FAILURE;
            }

            if (CategoryName == "" || CategoryHandle <= 0)
            {
                return RESULT_FAILURE;
            }

            // Normalizes the extension: "pumps.cat" becomes "pumps.cat2", "pumps" becomes
            // "pumps.cat2", and "pumps.cat2" is unchanged.
            if (CategoryName.EndsWith(".cat") == true)
            {
                CategoryName = CategoryName.Remove(CategoryName.Length - 4, 4);
            }
            if (CategoryName.EndsWith(".cat2") == false)
            {
                CategoryName = CategoryName + ".cat2";
            }

            SymbolFactoryNetEngine.Category category = new SymbolFactoryNetEngine.Category();

            // The category file is looked up next to the component.
            category.Path = GetComponentPath();
            category.FileName = CategoryName;
            // Every failure path disposes the category before returning.
            if (category.ReadCategoryFile(false) == RESULT_FAILURE)
            {// read named file into memory data
                category.Dispose() ;
                return RESULT_FAILURE;
            }

            int index = category.GetIndexFromHandle(CategoryHandle);
            if (index == RESULT_FAILURE)
            {
                category.Dispose();
                return RESULT_FAILURE;
            }

            string SymbolXamlString = "";

            if (category.ReadSymData(index, out SymbolXamlString) == RESULT_FAILURE)
            {
                category.Dispose() ;
                return RESULT_FAILURE;
            }

            Symbol symbol = new Symbol(SymbolXamlString);
            // Only the framework elements are taken from the parsed symbol. The other settings of
            // the active symbol are kept.
            activeSymbol.OriginalFrameworkElement = symbol.OriginalFrameworkElement;
            activeSymbol.CacheFrameworkElement = symbol.CacheFrameworkElement;
            this.activeSymbol.SetModifiedFlag();
            this.ClearBlinkOffResource();
            this.ClearBlinkOnResource();
            this.InvalidateEx();

            category.Dispose();
            return RESULT_SUCCESS;
        }

        /// <summary>
        /// Converts the comma separated debug description into a size and element list
        /// </summary>
        /// <param name="debugData">debug data holding the description</param>
        /// <returns>the converted size and element list</returns>
        private DebugStruct ConvertToDebug(DebugClass debugData)
        {
            if (debugData == null)
            {
                debugStruct.list = null;
                return debugStruct;
            }
            string debugInfo = debugData.DebugInfo;
            if (debugInfo == null || debugInfo == "")
            {
                debugStruct.list = null;
                return debugStruct;
            }

            // Expected layout: width, height, then for each element: type, four fill ARGB fields,
            // four stroke ARGB fields, a point count, and that many x,y pairs. An empty field
            // before an element is skipped.
            string[] str = debugInfo.Split(",".ToCharArray());
            debugStruct.size.Width = System.Convert.ToInt32(str[0], 10);
            debugStruct.size.Height = System.Convert.ToInt32(str[1], 10);

            ArrayList list = new ArrayList() ;
            if (str != null)
            {
                // The loop stops before the last field, so the description is expected to end with
                // a trailing comma.
                for (int i = 2; i < str.Length - 1; )
                {
                    NetToolKit.Element element;
                    element = new NetToolKit.Element();
                    if (str[i] == "")
                    {
                        i++;
                        if (i >= str.Length - 1)
                        {
                            continue;
                        }
                    }

                    // Any field that is missing or non-numeric throws here, because this method
                    // does not catch exceptions.
                    element.type = System.Convert.ToInt32(str[i++], 10);

                    int alpha = System.Convert.ToInt32(str[i++], 10);
                    int red = System.Convert.ToInt32(str[i++], 10);
                    int green = System.Convert.ToInt32(str[i++], 10);
                    int blue = System.Convert.ToInt32(str[i++], 10);
                    element.fillColor = Color.FromArgb(alpha, red, green, blue);

                    alpha = System.Convert.ToInt32(str[i++], 10);
                    red = System.Convert.ToInt32(str[i++], 10);
                    green = System.Convert.ToInt32(str[i++], 10);
                    blue = System.Convert.ToInt32(str[i++], 10);
                    element.stroke = Color.FromArgb(alpha, red, green, blue);

                    int pointCount = System.Convert.ToInt32(str[i++], 10);

                    element.points =new ArrayList(pointCount);
                    for (int j = 0; j < pointCount; j++)
                    {
                        int x = System.Convert.ToInt32(str[i++], 10);
                        int y = System.Convert.ToInt32(str[i++], 10);

                        element.points.Add(new Point(x, y));
                    }
					list.Add(element);
                }
            }

            debugStruct.list = list;
            return debugStruct;
        }

        /// <summary>
        /// Method returns the control path
        /// </summary>
        /// <returns>returns the string control path</returns>
        internal string GetControlPath()
        {
            string assemblyPath = "";
            ITypeResolutionService rs = (ITypeResolutionService)
                GetService(typeof(ITypeResolutionService));

            Type type = typeof(StandardControl);

            if (rs != null)
            {
                assemblyPath = Path.GetDirectoryName(rs.GetPathOfAssembly(type.Assembly.GetName()));
            }
            return assemblyPath;
        }

        /// <summary>
        /// Method invokes setconfig values on the load of this control
        /// </summary>
        private void	StandardControl_Load(object sender, System.EventArgs e)
		{
            configData = GetConfig();
            config = configData;
            SetConfigValues();
        }

        /// <summary>
        /// BugFix :13356
        /// Method to clone the current standard control and sets the activeSymbol
        /// </summary>
        /// <returns>returns the cloned control</returns>
        public object Clone()
        {
            // The new instance's own symbol is released and replaced by a copy of this one, wired
            // to redraw the clone.
            StandardControl standardControl = new StandardControl();
            ActiveSymbol tmpActiveSymbol = (ActiveSymbol)this.activeSymbol.Clone();
            if (tmpActiveSymbol != null)
            {
                tmpActiveSymbol.callbackNotifyRedraw +=
                    new ActiveSymbol.NotifyRedrawDelegate(standardControl.RedrawSymbol);
                standardControl.activeSymbol.callbackNotifyRedraw -=
                    new ActiveSymbol.NotifyRedrawDelegate(standardControl.RedrawSymbol);
                standardControl.activeSymbol.Dispose();
                standardControl.activeSymbol = tmpActiveSymbol;
            }
            else
            {
                return null;
            }
            standardControl.Size = this.Size;
            // The site is copied so the clone can reach designer services and notify changes.
            standardControl.Site = this.Site;//For Serialisation via clone
            standardControl.clickTransparencyOn = this.ClickTransparencyOn;

            // The clone starts with no cached images, so its first paint renders fresh ones.
            standardControl.ClearBlinkOffResource();
            standardControl.ClearBlinkOnResource();

            return standardControl;
        }

        #region ISupportInitialize member
        /// <summary>
        /// Method to implement BeginInit of ISupportInitialize interface
        /// </summary>
        public void BeginInit()
        {
            this.begininit();
        }

        private void begininit()
        {
            // Band count is reset to zero while values are loaded; the band values are expected to
            // come back through BandsCollection.
            _Initializing = true;

            if (this.activeSymbol != null)
            {
                this.activeSymbol.BandCount = 0;
            }
        }

        /// <summary>
        /// Method to implement EndInit of ISupportInitialize interface
        /// </summary>
        public void EndInit()
        {
            this.endinit();
        }

        private void endinit()
        {
            _Initializing = false;

            // After loading, padding counts as explicitly set, so Load does not override it from
            // the config.
            isDefaultPaddingSet = true;
            // Applies the buffered size. If no size was assigned during initialization, this is
            // the default Size of 0x0.
            this.Size = this._size;
        }
        #endregion
    } //End of Class StandardControl
} //End of Namespace SymbolFactoryDotNet
