/*
 * Lets the forms designer write a StandardControl's drawing into generated code and read it back.
 * Both directions first delegate to the serializer for StandardControl's base type and return its
 * result. Serialize then flattens the control's element list into a quoted number string and
 * appends an assignment of a new DebugClass built from it to the control's DebugData. Deserialize
 * finds a DebugInfo field assignment among the statements and parses its string back into
 * elements.
 */
namespace SymbolFactoryDotNet
{
    using System;
    using System.Collections;
    using System.CodeDom;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
	using System.ComponentModel.Design;

	internal class StdControlCodeDomSerializer : CodeDomSerializer
    {
		public StdControlCodeDomSerializer()
        {
		}

		public override object Deserialize(IDesignerSerializationManager manager, Object codeObject) 
		{
			// The base type's serializer produces or consumes the ordinary property statements;
			// this class only adds to them.
			CodeDomSerializer ser = (CodeDomSerializer)manager.GetSerializer(typeof(StandardControl).BaseType, typeof(CodeDomSerializer));
		    object retVal = ser.Deserialize(manager, codeObject);

			CodeStatementCollection stmts = (CodeStatementCollection)codeObject;
			string debugInfo = "";
			for (int i = 0; i < stmts.Count; i++)
			{
				// Types are compared exactly, so only an assignment whose left side is exactly a
				// field reference and whose right side is exactly a primitive literal counts; the
				// first DebugInfo match ends the scan.
				if (stmts[i].GetType() == typeof(CodeAssignStatement))
				{
					CodeAssignStatement assignStatement = (CodeAssignStatement)stmts[i];
					if (assignStatement.Left.GetType() == typeof(CodeFieldReferenceExpression))
					{
						CodeFieldReferenceExpression fieldReference = (CodeFieldReferenceExpression)assignStatement.Left;
						if (fieldReference.FieldName == "DebugInfo" && assignStatement.Right.GetType() == typeof(CodePrimitiveExpression))
						{
							CodePrimitiveExpression valueExp = (CodePrimitiveExpression)assignStatement.Right;
							debugInfo = (String)valueExp.Value;
							break;
						}
					}
					
				}
			}
			// If no DebugInfo assignment is found, debugInfo stays "" and no elements are produced.
			ConvertStringToElement(debugInfo);
			return retVal;
		}

		public override object Serialize(IDesignerSerializationManager manager, object value) 
		{
			CodeDomSerializer ser = (CodeDomSerializer)manager.GetSerializer(typeof(StandardControl).BaseType, typeof(CodeDomSerializer));
			object obj = ser.Serialize(manager, value);

			string debugInfo = null;
			if (obj is CodeStatementCollection)
			{
				StandardControl initValue = (StandardControl)value;
                string controlName = initValue.Name;
				if (initValue != null)
				{
					// Elements are read under the key SwtbOnly; ConvertElementToString returns an
					// empty string for a null list, so the canvas size is prefixed only when a
					// list exists.
					ArrayList elementList = initValue.GetDataList("SwtbOnly");
					debugInfo = this.ConvertElementToString(elementList);
					if (elementList != null)
					{
						// DebugData reads the canvas width and height before the elements.
						Size size = initValue.activeSymbol.OriginalFrameworkElement.canvasSize;
						debugInfo = size.Width + "," + size.Height + "," + debugInfo;
					}

					// The quotes make the numbers a C# string literal for the DebugClass
					// constructor; with no list the literal is empty.
					debugInfo = debugInfo.Insert(0, "\"");
					debugInfo = debugInfo.Insert(debugInfo.Length, "\"");

				}

				CodeStatementCollection stmts = (CodeStatementCollection)obj;
				if (stmts != null)
				{
					// The control's name in the generated code is taken from the first statement
					// from the base serializer that assigns to a field; comment statements come
					// before it.
					int first = 0;
					while (!(stmts[first] is CodeAssignStatement) || !(((CodeAssignStatement)stmts[first]).Left is CodeFieldReferenceExpression))
					{
						first++;
					}
					CodeAssignStatement assignStatement = (CodeAssignStatement)stmts[first];
					CodeFieldReferenceExpression fieldReference = (CodeFieldReferenceExpression)assignStatement.Left;
					controlName = fieldReference.FieldName;
					CodeSnippetExpression valueExp = new CodeSnippetExpression("new SymbolFactoryDotNet.DebugClass(" + debugInfo + ")");
					// A variable reference whose name is the dotted text this.name.DebugData is
					// emitted as that text, giving a member assignment on the control's field.
					string loadString = "this."+controlName+".DebugData";
					// The DebugData assignment is appended after the base statements, so it runs
					// once the field exists.
					CodeAssignStatement initStmt = new CodeAssignStatement(new CodeVariableReferenceExpression(loadString), valueExp);
					stmts.Add(initStmt);
				}			

			}

			return obj;
		}

		// 点图控件事宜
		private string ConvertElementToString(ArrayList elementList)
		{
			// Same per-element layout as DebugClass's converter, but without the canvas size and
			// without a leading comma, so each element's tokens follow the previous element's
			// trailing comma.
			string returnData = "";
			if (elementList == null)
			{
				return returnData;
			}
			for (int i = 0; i < elementList.Count; i++)
			{
				NetToolKit.Element element = (NetToolKit.Element)elementList[i];
				returnData += element.type.ToString();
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
		private ArrayList ConvertStringToElement(string data)
		{
			// Null or empty input yields null rather than an empty list.
			if (data == null || data == "")
			{
				return null;
			}
			// Strips the quotes of the generated literal; TrimStart and TrimEnd remove every
			// leading or trailing quote, not just one.
			if (data.StartsWith("\""))
			{
				data = data.TrimStart('"');
			}
			if (data.EndsWith("\""))
			{
				data = data.TrimEnd('"');
			}
			string[] elementListData = data.Split(',');
			ArrayList elementList = new ArrayList();
			if (elementListData != null)
			{
				int tokenIndex = 0;
				// The trailing comma leaves an empty last token, which Length - 1 skips. Each
				// element takes 10 tokens plus two per point: 1,255,0,0,255,255,0,0,0,1,3,4,
				// splits into 13 tokens, one element with point (3,4) consumes 12, and the loop
				// stops at index 12.
				while (tokenIndex < (elementListData.Length - 1))
				{
					NetToolKit.Element element = new NetToolKit.Element();
					// Throws on a token that is not a base-10 integer, and a point count larger
					// than the remaining tokens indexes past the array.
					element.type = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					int A = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					int R = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					int G = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					int B = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					// Color.FromArgb throws if any component lies outside 0 to 255.
					element.fillColor = Color.FromArgb(A, R, G, B);

					A = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					R = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					G = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					B = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					element.stroke = Color.FromArgb(A, R, G, B);
					int PointCount = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
					element.points = new ArrayList(PointCount);
					for (int j = 0; j < PointCount; j++)
					{
						int PX = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
						int PY = System.Convert.ToInt32(elementListData[tokenIndex++], 10);
						Point p = new Point(PX, PY);
						element.points.Add(p);
					}
					elementList.Add(element);
				}
			}
			return elementList;
		}
	}
}
