/*
 * Supplies design-time behaviour for symbol controls: two designer menu verbs, one opening an
 * about box and one opening a settings dialog chosen by the control's exact runtime type. For a
 * standard control the dialog edits its active symbol, and on OK a text dump of the symbol's
 * original element geometry is stored on the control. For a cutaway control the dialog edits the
 * control itself. The size is recorded before each dialog and written back afterwards, and the
 * recorded size and standard control stay in fields so ApplyStandardControl can reapply them
 * later.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Drawing.Design;
using System.Design;
using System.ComponentModel.Design;
using NetToolKit;
using System.Windows.Forms.Design;

namespace SymbolFactoryDotNet
{
    /// <summary>
    /// Windows Forms designer for symbol controls; it adds two designer verbs and restores the
    /// control's size after a settings dialog closes.
    /// </summary>
    public partial class PropertyDesigner : ControlDesigner
    {
        /// <summary>
        /// Size captured when the last dialog opened; ShowPropertyPage writes it and
        /// ApplyStandardControl reads it.
        /// </summary>
        private Size size;
        /// <summary>
        /// Stays null until a standard control's dialog has been shown, so ApplyStandardControl
        /// does nothing before then.
        /// </summary>
        private StandardControl standardControl = null;

        public PropertyDesigner()
        {
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on every read, so no verb objects are shared between
                // reads.
                DesignerVerbCollection designerVerbs = new DesignerVerbCollection();
                designerVerbs.Add(new DesignerVerb("Symbol Factory .NET Properties", new EventHandler(this.PropertyVerbHandler)));
                designerVerbs.Add(new DesignerVerb("About Symbol Factory .NET", new EventHandler(this.AboutVerbHandler)));
                return designerVerbs;
            }
        }

		public void ShowPropertyPage(Object control, Object sender, EventArgs e, string ControlValue)
		{
			// Only the "SyrozaOnly" value passed by the verb handler and the "SwtbOnly" value passed
			// by the controls at run time open a dialog; a null control or any other value does
			// nothing.
			if (control == null || (ControlValue != "SyrozaOnly" && ControlValue != "SwtbOnly"))
			{
				return;
			}

			// Compares the full type name exactly, so a subclass of either control type matches
			// neither branch and nothing is shown.
			if(control.GetType().ToString().CompareTo("SymbolFactoryDotNet.StandardControl") == 0)
			{
				standardControl = (StandardControl)control;
				size = standardControl.Size;
				// A stored "CatPath" setting takes priority; the component path is used only when
				// none is stored.
				string categoryPath = standardControl.config.GetItemValue("CatPath");
				if(categoryPath == null)
				{
					categoryPath = standardControl.GetComponentPath();
				}
				standardControl.activeSymbol.CategoryPath = categoryPath;
				object obj = standardControl.activeSymbol ;
				OptionsPropertyPage opdlg = new OptionsPropertyPage(this, ref obj, 1) ;
				DialogResult res = opdlg.ShowDialog() ;
				if(res == DialogResult.OK)
				{
					standardControl.Size = size;
					((SymbolFactoryNetEngine.Symbol)standardControl.activeSymbol).SymbolSize = size;
					standardControl.Size = size;

					//Debugging Data
					string symbolDataString = ConvertElementToString(((SymbolFactoryNetEngine.Symbol)standardControl.activeSymbol).OriginalFrameworkElement.ElementList, ((SymbolFactoryNetEngine.Symbol)standardControl.activeSymbol).OriginalFrameworkElement.canvasSize);
					standardControl.DebugData = new DebugClass(symbolDataString);
				}						
				// The saved size is written back whether the dialog was accepted or cancelled,
				// undoing any resize made while it was open.
				standardControl.Size = size;
				standardControl.Invalidate();
				opdlg.Dispose();
			}
			else if(control.GetType().ToString().CompareTo("SymbolFactoryDotNet.CutawayControl") == 0)
			{
				CutawayControl cutawayControl = (CutawayControl)control;
				size = cutawayControl.Size;
				object obj = cutawayControl ;
				CutawayPropertyPage cpdlg = new CutawayPropertyPage(ref obj) ;
				DialogResult res = cpdlg.ShowDialog() ;
				if(res == DialogResult.OK)
				{
					// The redraw callback is detached while MultiColorFill is reassigned to itself
					// and the control invalidated, then attached again.
					cutawayControl.cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(cutawayControl.RedrawSymbol);
					cutawayControl.Invalidate();
					cutawayControl.MultiColorFill = cutawayControl.MultiColorFill;
					cutawayControl.cutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(cutawayControl.RedrawSymbol);
				}
				cutawayControl.Size = size;
				cutawayControl.Invalidate();
				cpdlg.Dispose();
			}
		}


		public void ApplyStandardControl()
		{
			if (this.standardControl == null)
			{
				return;
			}

			// Reapplies the size captured when the last standard-control dialog opened.
			standardControl.Size = size;
			standardControl.Invalidate();
		}



		public void ApplyCutawayControl()
		{
		}

		public void AboutVerbHandler(Object sender, EventArgs e)
		{
			using (About about = new About())
			{
				about.ShowDialog();
			}
		}

		public void PropertyVerbHandler(Object sender, EventArgs e)
		{
			// Passes the control this designer is attached to.
			ShowPropertyPage(Control, sender, e, "SyrozaOnly") ; 

		}

		private string ConvertElementToString(ArrayList elementList, Size size)
		{
			// A null element list yields an empty string, without the canvas size.
			string result = "" ;

			if (elementList == null)
				return result;

			result = result + size.Width.ToString();
			result = result + "," + size.Height.ToString();

			// Example: a 100x50 canvas with one element of two points (1,2) and (3,4) gives
			// "100,50,type,fillA,fillR,fillG,fillB,strokeA,strokeR,strokeG,strokeB,2,1,2,3,4,".
			// Each element ends with a comma, so the next element starts after ",,".
			for(int elementIndex = 0; elementIndex < elementList.Count; elementIndex++)
			{
				NetToolKit.Element element = (NetToolKit.Element)elementList[elementIndex];
				result = result + "," + element.type.ToString();
				int alpha = element.fillColor.A;
				int red = element.fillColor.R;
				int green = element.fillColor.G;
				int blue = element.fillColor.B;
				result = result + "," + alpha.ToString() + "," + red.ToString() + "," + green.ToString() + "," + blue.ToString();
				alpha = element.stroke.A;
				red = element.stroke.R;
				green = element.stroke.G;
				blue = element.stroke.B;
				result = result + "," + alpha.ToString() + "," + red.ToString() + "," + green.ToString() + "," + blue.ToString();
				result = result + "," + element.points.Count;

				for(int pointIndex = 0; pointIndex < element.points.Count; pointIndex++)
				{
					Point point = (Point)element.points[pointIndex];
					result = result + "," + point.X.ToString() + "," + point.Y.ToString();

				}

				result = result + ",";
			}	
			return result;
		}
    }
}
