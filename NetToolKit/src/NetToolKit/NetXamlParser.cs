/*
 * Turns XAML text or a XAML file into a list of Element records for drawing. The Canvas element's
 * Width and Height set canvasSize, and each Polygon, Polyline or Ellipse child becomes one Element
 * with a type code of 1, 2 or 3, colors, a stroke thickness and integer points. Both loading paths
 * load the XML with external resolution turned off, then call ParseElement, which finds the Canvas
 * and hands each child to its shape parser. Elements are appended to elementsList, so repeated
 * loads add to it. Load and parse failures are printed to the console and swallowed. GetClone
 * copies the parsed results but not the XML document.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Drawing;

namespace NetToolKit
{    
    /// <summary>
    /// One parsed shape. The parsers set type to 1 for polygon, 2 for polyline and 3 for ellipse,
    /// and points holds System.Drawing.Point values.
    /// </summary>
    [Serializable()]
    public struct Element
    {
        public int type;
        public Color fillColor;
        public Color stroke;
        public int strokeThickness;
        public ArrayList points;
    }
	
	/// <summary>
	/// The parameterless constructor sets neither xmlDocument nor elementsList, so both must be
	/// assigned before reading or parsing; the constructor taking XAML text sets both and parses it.
	/// </summary>
	[Serializable()]
	public class NetXamlParser
	{
		private StringCollection fileData;
        public XmlDocument xmlDocument;
        internal ArrayList elementsList;
        /// <summary>
        /// Keeps its previous value for any dimension the Canvas does not give; the default is 0 by
        /// 0.
        /// </summary>
        public Size canvasSize;
        
        /// <summary>
        /// Gets or replaces the live list itself, not a copy, so a caller holding it sees elements
        /// added by later parses.
        /// </summary>
        public ArrayList ElementList
        {
            get { return elementsList; }
            set { elementsList = value; }
        }	

        public NetXamlParser()
        {
        }

        /// <summary>
        /// Parses the XAML text into ElementList and canvasSize; unreadable text is swallowed like
        /// ReadXamlFile's failures, leaving what was parsed so far.
        /// </summary>
        public NetXamlParser(string xaml)
        {
            xmlDocument = new XmlDocument();
            elementsList = new ArrayList();
            try
            {
                // With no resolver, LoadXml does not fetch external DTDs or entities.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xaml);
                ParseElement("");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
		
		/// <summary>
		/// StreamReader detects the encoding from a byte order mark and otherwise reads UTF-8. Any
		/// I/O, XML or parse error is printed and swallowed, and elements added before the error
		/// stay in the list.
		/// </summary>
		public void ReadXamlFile(string fileName)
        {
            try
            {
                string fileContent;
                using (System.IO.Stream file = File.OpenRead(fileName))
                using (System.IO.StreamReader sr = new System.IO.StreamReader(file))
                {
                    fileContent = sr.ReadToEnd();
                }

                xmlDocument.XmlResolver = null;
                // LoadXml replaces whatever the document held before.
                xmlDocument.LoadXml(fileContent);                
                ParseElement("");
            }
            catch (Exception ex)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Canvas size attributes are read first, then the children in document order, and other
        /// child names such as comments or unknown shapes are skipped. Convert.ToInt16 rejects a
        /// size such as "100.5" or one above 32767, and the exception leaves this method.
        /// </summary>
        public void ParseElement(string line)
        {            
            XmlNode currentNode = GetCanvasNode();
            // With no Canvas found, nothing is parsed and canvasSize keeps its old value.
            if (currentNode == null)
                return ;
                       
            foreach (XmlNode attribute in currentNode.Attributes)
            {
                if (attribute.Name == "Width")
                {
                    canvasSize.Width = Convert.ToInt16(attribute.Value);
                }
                else if (attribute.Name == "Height")
                {
                    canvasSize.Height = Convert.ToInt16(attribute.Value);
                }
            }
            
            foreach (XmlNode childNode in currentNode.ChildNodes)
            {
                // Names are compared exactly, so a prefixed name such as a:Polygon does not match.
                if (childNode.Name.CompareTo("Polygon") == 0)
                {
                    ParsePolygon(childNode);
                }
                else if (childNode.Name.CompareTo("Polyline") == 0)
                {
                    ParsePolyline(childNode);
                }
                else if (childNode.Name.CompareTo("Ellipse") == 0)
                {
                    ParseEllipse(childNode);
                }          
            }
        }
               
        /// <summary>
        /// Searches two levels only, the document's top-level nodes and their direct children, and
        /// returns the first node named Canvas. For &lt;Window&gt;&lt;Canvas/&gt;&lt;/Window&gt;,
        /// Window is checked first and then its child Canvas is returned. A Canvas nested deeper
        /// yields null.
        /// </summary>
        public XmlNode GetCanvasNode()
        {
            // xmlDocument is null after the parameterless constructor.
            if (xmlDocument == null ||  xmlDocument.ChildNodes.Count == 0)
            {
                return null;
            }
                
            foreach (XmlNode childNode in xmlDocument.ChildNodes)
            {
                if (childNode.Name == "Canvas")
                {
                    return childNode;
                }

                // A node with no children, such as the XML declaration, needs no inner search.
                if (childNode.ChildNodes.Count == 0)
                {
                    continue;
                }

                foreach (XmlNode subChildNode in childNode.ChildNodes)
                {
                    if (subChildNode.Name == "Canvas")
                    {
                        return subChildNode;
                    }
                }
            }
            return null;
        }
        
        public void ParseCanvas(string line)
        {
        }
        
        /// <summary>
        /// Defaults apply when an attribute is absent: stroke is transparent, thickness is 1, and
        /// fillColor keeps default(Color), which is Color.Empty.
        /// </summary>
        public void ParsePolygon(XmlNode node)
        {
            if (node == null)
                return;
                        
            Element elementItem = new Element();
            elementItem.points = new ArrayList();
            elementItem.type = 1;
            elementItem.stroke = Color.Transparent;
            elementItem.strokeThickness = 1;
            ParseAttributes(node.Attributes, ref elementItem);        
            // The element is added even if ParseAttributes stopped early on bad input, with the
            // points read before the failure.
            elementsList.Add(elementItem);
        }

        /// <summary>
        /// ParseAttributes does not read StrokeThickness, so polylines and polygons keep thickness
        /// 1.
        /// </summary>
        public void ParsePolyline(XmlNode node)
        {
            if (node == null)
                return;
            
            Element elementItem = new Element();
            elementItem.points = new ArrayList();
            elementItem.type = 2;
            elementItem.stroke = Color.Transparent;
            elementItem.strokeThickness = 1;
            ParseAttributes(node.Attributes, ref elementItem);
            elementsList.Add(elementItem);
        }
        
        /// <summary>
        /// Errors here are not caught, so bad ellipse input leaves ParseElement and the remaining
        /// children are not parsed.
        /// </summary>
        public void ParseEllipse(XmlNode node)
        {            
            if (node == null)
                return;
                        
            Element elementItem = new Element();
            elementItem.points = new ArrayList();
            elementItem.type = 3;
            elementItem.stroke = Color.Transparent;
            elementItem.strokeThickness = 1;
            ParseEllipseAttributes(node.Attributes, ref elementItem);   
            elementsList.Add(elementItem);
        }
        
        /// <summary>
        /// The paired-attribute checks read i+1 to i+3, so they depend on attribute order; a pair
        /// that the collection ends before is skipped.
        /// </summary>
        private void ParseEllipseAttributes(XmlAttributeCollection attributes, ref Element element)
        {            
            // For CenterX="50" CenterY="40" RadiusX="10" RadiusY="5" in that order, the points
            // become (50,40) then (10,5). The later attributes of a matched group fit no branch,
            // so the loop passes over them.
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i].Name == "Fill")
                {
                    element.fillColor = NetColor.HexToColor(attributes[i].Value);
                }
                else if (attributes[i].Name == "Stroke")
                {
                    element.stroke = NetColor.HexToColor(attributes[i].Value);
                }
                else if (attributes[i].Name == "StrokeThickness")
                {
                    // Convert.ToInt16 throws on a fractional thickness such as "1.5".
                    element.strokeThickness = Convert.ToInt16(attributes[i].Value);
                }  
                else if (attributes[i].Name == "Points")
                {
                    FillPoints(element.points, attributes[i].Value);
                }  
                else if (attributes[i].Name == "CenterX" && i + 1 < attributes.Count && attributes[i + 1].Name == "CenterY")
                {
                    // Builds "50,40", and with the radii "50,40 10,5", in the format FillPoints
                    // reads.
                    string values = attributes[i].Value + "," + attributes[i + 1].Value;
                    if (i + 3 < attributes.Count && attributes[i + 2].Name == "RadiusX" && attributes[i + 3].Name == "RadiusY")
                    {
                        string radiusValue = attributes[i + 2].Value + "," + attributes[i + 3].Value;
                        values = values + " " + radiusValue;
                    }
                    // The Points, center and Canvas.Left forms all append to the same list, so an
                    // ellipse that carries several of them gets every resulting point.
                    FillPoints(element.points, values);
                }
                else if (attributes[i].Name == "Canvas.Left" && i + 1 < attributes.Count && attributes[i + 1].Name == "Canvas.Top")
                {
                    string values = attributes[i].Value + "," + attributes[i + 1].Value;
                    if (i + 3 < attributes.Count && attributes[i + 2].Name == "Width" && attributes[i + 3].Name == "Height")
                    {
                        string sizeValue = attributes[i + 2].Value + "," + attributes[i + 3].Value;
                        values = values + " " + sizeValue;
                    }
                    FillPoints(element.points, values);
                }
            }
        }

        /// <summary>
        /// Any exception silently ends the loop. Fields already set stay set, and attributes after
        /// the failing one are not read.
        /// </summary>
        private void ParseAttributes(XmlAttributeCollection attributes, ref Element element)
        {
            try
            {
                for (int i = 0; i < attributes.Count; i++)
                {
                    if (attributes[i].Name == "Fill")
                    {
                        element.fillColor = NetColor.HexToColor(attributes[i].Value);
                    }
                    else if (attributes[i].Name == "Stroke")
                    {
                        element.stroke = NetColor.HexToColor(attributes[i].Value);                        
                    }
                    else if (attributes[i].Name == "Points")
                    {
                        FillPoints(element.points, attributes[i].Value);
                    }                    
                }
            }
            catch (Exception)
            {
            }
        }

        public void FillPoints(ArrayList list, string points)
        {
            string[] pointItems = points.Split(' ');
            foreach (string pointItem in pointItems)
            {
                string[] values = pointItem.Split(new char[] {','});
                double x = Convert.ToDouble(values[0]);
                double y = Convert.ToDouble(values[1]);

                Point point = new Point((int)x, (int)y);
                list.Add(point);                
            }
        }

        /// <summary>
        /// Deep copy of size and elements into a new list; the XML document is not copied, and when
        /// elementsList is null the new parser's ElementList is also null.
        /// </summary>
        public NetXamlParser GetClone() 
        {
            NetXamlParser clone = new NetXamlParser();

            // The clone returned here also has a zero canvasSize, since the size is copied only
            // below.
            if (elementsList == null)
                return clone;

            clone.canvasSize = this.canvasSize;
            clone.ElementList = new ArrayList(elementsList.Count);
            for (int elementIndex = 0; elementIndex < elementsList.Count; elementIndex++)
            {
                Element elementItem = (Element)this.ElementList[elementIndex];
                Element cloneItem = new Element();

                // A fresh list is needed because Element is a struct holding a reference, so
                // copying the struct alone would share its points list with the original.
                cloneItem.points = new ArrayList();
                cloneItem.fillColor = elementItem.fillColor;

                cloneItem.stroke = elementItem.stroke;
                cloneItem.strokeThickness = elementItem.strokeThickness;
                cloneItem.type = elementItem.type;

                // Point is a value type, so each point is copied and later edits do not reach the
                // original.
                foreach (Point point in elementItem.points)
                {
                    cloneItem.points.Add(point);
                }

                clone.ElementList.Add(cloneItem);
            }
            return clone;
        }
	}	
}
