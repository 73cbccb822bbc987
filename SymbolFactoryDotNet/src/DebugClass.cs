/*
 * Holds a symbol's drawing as one comma-separated string of numbers. The parameterless constructor
 * parses the default symbol XAML, flattens the parser's element list and canvas size with
 * ConvertElementToString, and stores the result through DebugInfo.
 */
namespace SymbolFactoryDotNet
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Design;

    [Serializable]
    public class DebugClass 
    {
		private string debugInfo = null;

		/// <summary>
		/// Chains to the string constructor, so the default XAML is parsed again on every
		/// parameterless construction.
		/// </summary>
		public DebugClass():this(GetDefaultData())
		{
		}

        public DebugClass(string debugData)
        {
            this.DebugInfo = debugData;
        }

        [LocalizableAttribute(true)]
        public string DebugInfo
        {
            get
            {
                return this.debugInfo;
            }

            set
            {
                this.debugInfo = value;
            }
        }



		#region Public method

		private static string GetDefaultData()
		{
			// 从默认自定义控件图原始文件中读取相关信息
			string xamlString = SymbolFactoryNetEngine.Symbol.GetDefaultXamlString();
			NetToolKit.NetXamlParser parserDefault = new NetToolKit.NetXamlParser(xamlString);
			return ConvertElementToString(parserDefault.ElementList, parserDefault.canvasSize);
		}

		/// <summary>
		/// Writes width and height, then for each element its type, fill ARGB, stroke ARGB, point
		/// count and X,Y pairs, closed by a comma. For example, a 100x50 canvas with one type-1
		/// element, fill (255,255,0,0), stroke (255,0,0,0) and points (0,0),(10,5) gives
		/// 100,50,1,255,255,0,0,255,0,0,0,2,0,0,10,5, with its trailing comma.
		/// </summary>
		private static string ConvertElementToString(ArrayList elementList, Size size)
		{
			string returnData = "";
			// A null list yields an empty string, without even the canvas size.
			if (elementList == null)
			{
				return returnData;
			}
			returnData += size.Width.ToString();
			returnData += "," + size.Height.ToString();
			int i;
			for (i = 0; i < elementList.Count; i++)
			{
				NetToolKit.Element element = (NetToolKit.Element)elementList[i];
				returnData += "," + element.type.ToString();
				int A = element.fillColor.A;
				int R = element.fillColor.R;
				int G = element.fillColor.G;
				int B = element.fillColor.B;
				returnData += "," + A.ToString();
				returnData += "," + R.ToString();
				returnData += "," + G.ToString();
				returnData += "," + B.ToString();
				A = element.stroke.A;
				R = element.stroke.R;
				G = element.stroke.G;
				B = element.stroke.B;
				returnData += "," + A.ToString();
				returnData += "," + R.ToString();
				returnData += "," + G.ToString();
				returnData += "," + B.ToString();

				returnData += "," + element.points.Count;
				for (int j = 0; j < element.points.Count; j++)
				{
					Point p = (Point)element.points[j];
					returnData += "," + p.X.ToString();
					returnData += "," + p.Y.ToString();
				}
				returnData += ",";
			}
			return returnData;
		}
		#endregion Public method
    }
}
