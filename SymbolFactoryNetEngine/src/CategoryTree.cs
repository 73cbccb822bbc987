/*
 * Lists the .cat2 files of a folder in a ListBox by description and keeps a Category for each list
 * position in categoryArray. The selection handler maps a list index to that Category, reads its
 * full header and calls callbackNotifyCategoryTree. FillTree must run before SelectByName or
 * SelectByIndex, which search categoryArray.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Reflection;
using NetToolKit;


namespace SymbolFactoryNetEngine
{
	public class CategoryTree
	{
		private ListBox treeListBox=null;
		private ArrayList categoryArray = new ArrayList();
		private string categoryPath;
		private Category categoryFile;
		/// <summary>
		/// The handler ignores a selection equal to this value. This class changes it only through
		/// the SelectedIndex setter.
		/// </summary>
		private int selectedIndex = -1; //nothing is slected

		public CategoryTree()
		{
		}

		public CategoryTree(ListBox treeControl)
		{
			treeListBox = treeControl;
			treeListBox.SelectedIndexChanged += new System.EventHandler(this.treeListBox_SelectedIndexChanged);
			categoryPath = GetComponentPath();
		}

		public CategoryTree(ListBox treeControl, string path)
		{
			treeListBox = treeControl;
			treeListBox.SelectedIndexChanged += new System.EventHandler(this.treeListBox_SelectedIndexChanged);
            
			// Only null falls back to the component path. An empty string is kept, and FillTree
			// then returns -1.
			if(path == null)
			{
				categoryPath = GetComponentPath();
				return;
			}
			categoryPath = path;
		}

		public string CategoryPath //category path
		{
			get { return categoryPath; }
			set 
			{
				// Empty means the startup folder. A path with ':' or a rooted path is used as
				// given; any other path loses one leading backslash and is joined to the startup
				// folder, so "\Symbols" becomes AppendBackslash(StartupPath) + "Symbols".
				if(value.Length == 0)
				{
					categoryPath = Application.StartupPath;
				}	
					
				else
				{			
					// A path with a drive or from the root is taken as it is; any other lies under
					// the startup folder.
					if(value.IndexOf(':') != -1 || Path.IsPathRooted(value))
					{
						categoryPath = NetToolKit.NetString.AppendBackslash(value);
						return;

					}
					else
					{
						if(value.StartsWith("\\"))
						{
							value = value.Remove(0,1);
						}
			
						categoryPath = NetToolKit.NetString.AppendBackslash(Application.StartupPath) + value;
					}
				
			}
			}
		}

		public Category CategoryFile //
		{
			get { return categoryFile; }
			set { categoryFile = value; }
		}

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				selectedIndex = value;
			}
		}

		public int CategoryCount
		{
			get
			{
				if(treeListBox!=null)
				{
					return treeListBox.Items.Count;
				}
				return 0;
			}
		}
		/// <summary>
		/// Returns the application domain's base directory, not the assembly's own folder, with any
		/// trailing '/' trimmed.
		/// </summary>
		public string GetComponentPath()
		{
			string path = null;
			Assembly asm = System.Reflection.Assembly.GetAssembly(this.GetType());
			if(asm != null)
			{
				path = System.AppDomain.CurrentDomain.BaseDirectory;
			}

			if(path !=null && path.EndsWith("/"))
			{
				path = path.TrimEnd("/".ToCharArray());
			}
			return path;
		}

		public void Reset()
		{
		
			CategoryFile = null;
			if(treeListBox != null)
			{
				treeListBox.Items.Clear();
			}
			if(categoryArray != null)
			{
				categoryArray.Clear();
			}
		}

		/// <summary>
		/// Returns -1 when there is no list box, no path, no folder or no .cat2 file. Files are
		/// sorted and at most 1000 are read. Each file gets a header-only read, and position i in
		/// the list matches categoryArray[i].
		/// </summary>
		public int FillTree()
		{
			if(treeListBox == null)
				return -1;

			if(categoryPath == null || categoryPath.Length <1)
				return -1;//no symbol category

			treeListBox.BeginUpdate();

			Reset();

			//Search the complete category path for .cat2 files
			string [] fileArray = Directory.Exists(CategoryPath) ? Directory.GetFiles(CategoryPath, "*.cat2") : null;
			if((fileArray == null) || (fileArray.Length ==0))
			{
				treeListBox.EndUpdate();
				return -1;
			}

			Array.Sort(fileArray);
			categoryArray = new ArrayList(fileArray.Length); //create the array list

			string Device = null, Dir = null, Name = null, Ext = null;
			for (int i=0; i<fileArray.Length && i < 1000; i++)			
			{
				NetFile.SplitPath(fileArray[i], ref Device, ref Dir, ref Name, ref Ext);
				Category categoryfile = new Category();
				categoryfile.Path = CategoryPath;
				categoryfile.FileName = Name + Ext;
				categoryfile.ReadCategoryFile(true);
				categoryArray.Add(categoryfile);
				treeListBox.Items.Add(categoryfile.Description);
			}
			treeListBox.EndUpdate();
			return 1;
		}

		/// <summary>
		/// Replaces only the list text and leaves categoryArray as it was, so list positions may
		/// stop matching their Category objects.
		/// </summary>
		public  void FillTree(ArrayList descriptionList)
		{
			if(treeListBox.Items != null) treeListBox.Items.Clear();

			for(int i = 0; i < descriptionList.Count; i++)
			{
				treeListBox.Items.Add(descriptionList[i]);
			}
		}

		public delegate void NotifyCategoryTreeSelChangedDelegate();
		public NotifyCategoryTreeSelChangedDelegate callbackNotifyCategoryTree = null;


		/// <summary>
		/// An index outside categoryArray, such as -1 after a clear, sets CategoryFile to null.
		/// ReadCategoryHeader loads the header Count that ReadSymbolFromFile checks. The callback
		/// runs in both cases.
		/// </summary>
		private void treeListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(selectedIndex == treeListBox.SelectedIndex) return;
			int index = treeListBox.SelectedIndex;
			if(index >=0 && index < categoryArray.Count)
			{
				CategoryFile = (Category)categoryArray[index];

				//read the header for some default info 
				CategoryFile.OpenFile(FileAccess.Read);
				CategoryFile.ReadCategoryHeader();
				CategoryFile.CloseFile();
			}	
			else
			{
				CategoryFile = null;
			}
			if(callbackNotifyCategoryTree!=null)
			{
				callbackNotifyCategoryTree();
			}
		}
		public int SelectByName(string name)
		{
			for(int i = 0; i < categoryArray.Count; i++)
			{
				// The match is case-insensitive against FileName, so "pumps.CAT2" matches
				// "Pumps.cat2".
				int parameter = String.Compare(name, ((Category)categoryArray[i]).FileName, true, System.Globalization.CultureInfo.InvariantCulture);
				if(parameter == 0)
				{
					//return the matched name
					return SelectByIndex(i);
				}
			}
			return -1; //CAT_NOTFOUND;
		}

		public int SelectByIndex(int index)
		{
			if(index < 0 || index >= categoryArray.Count) return -1; //CAT_NOTFOUND;

			if(SelectedIndex == index)
			{
				this.treeListBox_SelectedIndexChanged(null, null);
			}
			
			treeListBox.Refresh();
			// SetSelected raises SelectedIndexChanged when the selection changes, which runs the
			// handler.
			treeListBox.SetSelected(index, true);
			return 1;
		}
	}
}
