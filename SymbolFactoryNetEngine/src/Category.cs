/*
 * Reads and writes a category file, which is a ResX resource file. Its "001CategoryHeader" entry
 * holds a Catheader, and each other entry holds one CategorySymbol. Records load into
 * categorySymbol through ReadCategoryFile(false) the first time a read, lookup or write needs
 * them. WriteSymDesc and AppendSymbol change that list in memory, then rewrite the whole file
 * through OpenFile and WriteCategoryToFile. Symbol data is held as Rijndael-encrypted base64 text.
 * Path and FileName must be set before any file method.
 */
using System;
using System.IO;
using NetToolKit;
using System.Xml;
using System.Resources;
using System.Collections;
using System.Security.Cryptography;

namespace SymbolFactoryNetEngine
{
	public class Category : IDisposable
	{
		protected System.Collections.ArrayList categorySymbol;
		protected Catheader categoryFileHeader = new Catheader();//header of loaded xml
		/// <summary>
		/// Static, so every Category shares it. GetCatheader adds each new description it parses,
		/// and nothing here removes entries.
		/// </summary>
		internal static System.Collections.ArrayList categoryCollection = new System.Collections.ArrayList(100);

		protected FileStream categoryFileStream = null;//filestream for resource reader
		protected ResXResourceWriter resourceWriter = null;//resource file writer
		protected ResXResourceReader resourceReader = null;//resource file reader
		private string fileName;
		private string path;

		/// <summary>
		/// ReadSymbolFromFile tests these flags with &amp;. For example, flags 5 (1 | 4) copies the
		/// description and decrypts the data but skips the thumbnail.
		/// </summary>
		const uint DescriptionFlag = 0x0001;
		const uint ThumFlag = 0x0002;
		const uint DataFlag = 0x0004;
		const uint AllFlag = 0xffffffff;

		public Category()
		{
			InitcatHeader();
		}

		~Category()
		{
			CloseFile();
		}

		protected bool IsCategorFile
		{
			get
			{
				// ReadSymbolFromFile refuses to proceed unless the loaded header begins with these
				// three characters.
				if(categoryFileHeader.ID[0]=='C' && categoryFileHeader.ID[1] =='A'
					&& categoryFileHeader.ID[2]=='T') return true;
				return false;
			}
		}
		public string FileName
		{
			set
			{
				fileName = value;
				if(fileName.Length == 0)
				{
				}
			}
			get 
			{
				return fileName;
			}
		}

		public string Path
		{
			set 
			{
				// A null or empty result becomes "", so GetCompleteFileName then yields FileName
				// alone.
				path = NetToolKit.NetString.AppendBackslash(value);
				if(path==null || path.Length == 0)
				{
					path = "";
				}
			}
			get 
			{
				return path;
			}
		}

		public string Description
		{
			get
			{
				if(categoryFileHeader.Description == null)
				{
					return "";
				}
				return new string(categoryFileHeader.Description);
			}
			set
			{
				if(value == null)
				{
					categoryFileHeader.Description = "".ToCharArray();
				}
				else
				{
					categoryFileHeader.Description = value.ToCharArray();
				}
			}
		}

		public short SymbolCount //Number of Symbol records in file
		{
			set { this.categoryFileHeader.Count = value; }
			get { return this.categoryFileHeader.Count; }
		}

		/// <summary>
		/// Return the collection of categories available
		/// </summary>
		public System.Collections.ArrayList GetCategoryCollection()
		{
			return categoryCollection;
		}

		//closes whichever stream is active
		public bool CloseFile()
		{
			// The writer is closed first because closing a ResXResourceWriter generates its
			// output. In CreateEmptyCategoryFile that output goes into categoryFileStream, which
			// must still be open.
			ReleaseWriteResourceStream();
			ReleaseReadResourceStream();
			if(categoryFileStream !=null)
			{
				categoryFileStream.Close();
				categoryFileStream = null;
			}
			return true;
		}

		//releases write stream
		private void ReleaseWriteResourceStream()
		{
			if(resourceWriter == null) return;
			resourceWriter.Close();
			resourceWriter.Dispose();
			resourceWriter = null;
		}

		//releases read stream
		private void ReleaseReadResourceStream()
		{
			if(resourceReader == null) return;
			resourceReader.Close();
			resourceReader = null;
		}

		public void InitcatHeader()
		{
			categoryFileHeader.ID = new char[4];
			categoryFileHeader.ID[0] = 'C';
			categoryFileHeader.ID[1] = 'A';
			categoryFileHeader.ID[2] = 'T';
			categoryFileHeader.Version = 1;
			// These 41 zero characters make Description a 41-character string until it is set, so
			// CreateEmptyCategoryFile's empty check does not stop a fresh object.
			categoryFileHeader.Description = new char[41];
			categoryFileHeader.Count = 0;
		}

		public  bool IsFileOpen()
		{
			if(categoryFileStream == null)
				return false;
			else
				return true;
		}

		public string GetCompleteFileName()
		{
			return Path + FileName;
		}

		public bool SetcompleteFilename(string Filename)
		{
			string Device = null, Dir = null, Name = null, Ext = null;
			NetFile.SplitPath(Filename, ref Device, ref Dir, ref Name, ref Ext);
			Path = Device + Dir;
			FileName = Name + Ext;
			return true;
		}

		/// <summary>
		/// Returns -1 when the file does not exist, so it only reopens existing files. ReadWrite
		/// fails if either open fails. OpenWriter refuses while a writer is still held, so a second
		/// ReadWrite call needs CloseFile first; WriteCategoryToFile calls it.
		/// </summary>
		public int OpenFile(FileAccess flags)
		{
			int res = -1;
			string completeFileName = GetCompleteFileName();
			if(completeFileName == null) return res;
			if(!File.Exists(completeFileName)) return res;

			if(flags == FileAccess.Read)
			{
				res = OpenReader();
			} else if (flags == FileAccess.Write)
			{
				res = OpenWriter();
			}
			else if(flags == FileAccess.ReadWrite)
			{
				int writerResult = OpenWriter();
				int readerResult = OpenReader(); 
				if(writerResult == -1 || readerResult == -1)
				{
					res = -1;
				}
				else
				{
					res = readerResult;
				}
			}
			return res;
		}

		protected int OpenReader()
		{
			if(resourceReader !=null)
			{
				resourceReader.Close();
				resourceReader = null;

			}
			resourceReader = new ResXResourceReader(Path + FileName);
			if(resourceReader == null) return -1;
			return 1;
		}

		protected int OpenWriter()
		{
			if(resourceWriter != null) return -1;
			resourceWriter = new ResXResourceWriter(Path + FileName);
			if(resourceWriter == null) return -1;
			else
				return 1;
		}

		/// <summary>
		/// Returns -1 when Path, FileName or Description is empty, or when the target file already
		/// exists. ".cat2" is added unless FileName already ends with it, so "Pumps" and
		/// "Pumps.cat2" name the same file. Only the header is written.
		/// </summary>
		public int CreateEmptyCategoryFile()
		{
			if(this.Path == string.Empty || this.FileName == string.Empty || this.Description == string.Empty) return -1;

			string filePath = NetString.AppendBackslash(Path);
			filePath += FileName;
			if(!FileName.EndsWith(".cat2")) filePath += ".cat2";
			if(File.Exists(filePath)) return -1;
			categoryFileStream = File.Create(filePath);
			if(categoryFileStream == null) return -1;

			if(resourceWriter !=null)
			{
				ReleaseWriteResourceStream();
			}
			resourceWriter = new ResXResourceWriter(categoryFileStream);
			WriteCategoryHeaderToFile();
			CloseFile();
			return 1;
		}

		private int WriteCategoryHeaderToFile()
		{
			if(resourceWriter == null) return -1;
			resourceWriter.AddResource("001CategoryHeader", categoryFileHeader);
			return -1;
		}


		//***** Read Category Header from categorie File
		public int ReadCategoryHeader()
		{
			int res = -1;
			// Uses a reader of its own, separate from resourceReader. The last header entry wins,
			// and -1 means there is no file or no header entry.
			if(File.Exists( Path + FileName)== false) return res;
			ResXResourceReader myReader = new ResXResourceReader(Path + FileName);
			if(myReader == null) return res;

			//read the entire file
			foreach(System.Collections.DictionaryEntry d in myReader)
			{
				if(d.Key.ToString() == "001CategoryHeader")
				{
					categoryFileHeader = (Catheader)d.Value;
					res = 1;
				}
			}
			myReader.Close();
			return res;
		}

		//builds a header from the base64 text of the header resource
		private Catheader GetCatheader(string data)
		{
			Catheader header = new Catheader();
			if(data == null) return header;

			data = data.Trim();
			byte[] bytes = Convert.FromBase64String(data);

			header.ID = new char[4];
			header.ID[0] = Convert.ToChar(bytes[0]);
			header.ID[1] = Convert.ToChar(bytes[1]);
			header.ID[2] = Convert.ToChar(bytes[2]);
			header.ID[3] = Convert.ToChar(bytes[3]);

			//the description is stored at the end, read it backwards up to its length marker
			string description = "";
			// Example trace: a tail of 0, 3, 'P', 'u', 'm', 'p', 's', 11 skips the 11, gathers
			// "spmuP", stops at the 3 that follows a 0, and the reverse below gives "Pumps".
			for(int i = bytes.Length - 1; i >= 0; i--)
			{
				if(bytes[i] == 11) continue;
				if(bytes[i] == 3 && bytes[i-1] == 0) break;
				description += Convert.ToChar(bytes[i]);
			}
			description = NetString.Reverse(description);
			header.Description = description.ToCharArray();

			bool found = false;
			for(int i = 0; i < categoryCollection.Count; i++)
			{
				if((string)categoryCollection[i] == description)
				{
					found = true;
					break;
				}
			}
			if(!found)
			{
				categoryCollection.Add(description);
			}
			return header;
		}

		public int ReadCategoryFile(bool headerOnly)
		{
			int res = -1;
			System.Collections.ArrayList symbolRecords = null;

			if(File.Exists( Path + FileName)== false) return res;
			ResXResourceReader myReader = new ResXResourceReader(Path + FileName);
			if(myReader == null) return res;

			// Cached records are dropped on both paths. After a header-only read, the next symbol
			// method finds categorySymbol null and reloads the file in full.
			if(categorySymbol!= null)
			{
				categorySymbol.Clear();
				categorySymbol=null;
			}
			if(headerOnly)
			{
				// Reads the file as plain XML and checks only the first attribute of each element
				// under the root. The first element whose attribute value matches has its text
				// decoded by GetCatheader, and only the description is kept.
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				doc.Load(Path + FileName);

				XmlNode root = doc.DocumentElement;

				System.Collections.IEnumerator ie = root.GetEnumerator();
				while(ie.MoveNext())
				{
					XmlNode node = (XmlNode)ie.Current;

					if (node.Attributes != null)
					{							
						foreach(XmlNode attribute in node.Attributes)
						{
							if(attribute.ChildNodes[0].Value == "001CategoryHeader")
							{
								Catheader temp = GetCatheader(node.InnerText);
								this.categoryFileHeader.Description = temp.Description;

								//closing reader
								myReader.Close();

								return 1;
							}
							break;
						}
					}
				}
				myReader.Close();

				return -1;
			} else
			{
				foreach(System.Collections.DictionaryEntry d in myReader)
				{
					if(d.Key.ToString() == "001CategoryHeader")
					{
						Catheader cathead = new Catheader();
						cathead.ID = new char[4];
						cathead.Description = new char[41];
						try
						{
							// All the casts run before categoryFileHeader is touched. A header
							// entry of another type is swallowed by the empty catch and leaves the
							// header unchanged.
							cathead.Count = ((Catheader)d.Value).Count;
							cathead.Description = ((Catheader)d.Value).Description;
							cathead.ID = ((Catheader)d.Value).ID;
							cathead.Version = ((Catheader)d.Value).Version;

							this.categoryFileHeader.Count= cathead.Count;
							this.categoryFileHeader.Description = cathead.Description;
							this.categoryFileHeader.ID = cathead.ID;
							this.categoryFileHeader.Version = cathead.Version;
						}
						catch(Exception)
						{
						}
					}
					else
					{
						if(symbolRecords == null)
						{
							symbolRecords = new ArrayList(1);
						}
						symbolRecords.Add(d.Value);
					}
				}
				if(symbolRecords!=null && symbolRecords.Count >0)
				{
					if(categorySymbol != null)
					{
						categorySymbol.Clear();
						categorySymbol = null;
					}
					categorySymbol = new ArrayList(symbolRecords.Count+1);
					for(int i = 0; i < symbolRecords.Count; i++)
					{
						categorySymbol.Add(symbolRecords[i]);
					}


					// Records are moved to the slot given by their SymbolIndex; an index out of
					// range keeps the read position. Records read with indices 2, 0, 1 land in
					// slots 2, 0, 1, and a repeated index overwrites the earlier slot.
					for(int i = 0; i < symbolRecords.Count; i++)
					{

						CategorySymbol sym = ((CategorySymbol)symbolRecords[i]);
						if(sym.SymbolIndex < categorySymbol.Count)
						{
							categorySymbol[sym.SymbolIndex] = sym;
						}
						else
						{
							categorySymbol[i] = sym;
						}
					}
					symbolRecords.Clear();
				}

				myReader.Close();
				return 1;
			}
		}

		/// <summary>
		/// Uses Rijndael's default mode and padding with a fixed 16-byte key and IV.
		/// DecryptXamlData uses the same pair to reverse it. Null input returns null.
		/// </summary>
		public static string EncryptData(byte[] data)
		{		  
			string encryptedData = null;
			if(data == null) return null;
			RijndaelManaged RMCrypto = new RijndaelManaged();

			//Creating key and initinalization vectors
			//rgbKey and rgbIV should be some fixed codes

			byte[] rgbKey = new byte[16]; // placeholder: category file key
  
			byte[] rgbIV = new byte[16]; // placeholder: category file IV
 
			ICryptoTransform desencrypt = RMCrypto.CreateEncryptor(rgbKey, rgbIV); 
 
			//Write the encrypted data to the memory stream  

			MemoryStream msEncrypt = new MemoryStream(); 
			
			CryptoStreamMode cryptoStreamModeWrite = CryptoStreamMode.Write;

			CryptoStream csEncrypt = new CryptoStream(msEncrypt, desencrypt, cryptoStreamModeWrite); 
   
			//Write the data [which is in the bytearray]  
			csEncrypt.Write(data, 0, data.Length); 

			//Just to make sure that we have written every bit in the stream to the 
			//memory stream
			csEncrypt.FlushFinalBlock(); 

			// GetBuffer returns the whole internal buffer, which can be longer than the data
			// written, so only msEncrypt.Length bytes are encoded.
			byte[] ba = msEncrypt.GetBuffer (); 
  
			//Convert the data to base 64 string before returning 
			encryptedData = Convert.ToBase64String(ba, 0, (int)msEncrypt.Length); 
			csEncrypt.Close();
			msEncrypt.Close();
			RMCrypto.Clear(); // clear all temp variable
			return encryptedData; 
		} 
   
		//Declare a function to decrypt  
		private string DecryptXamlData(string data) 
		{ 
			// Reverses EncryptData and reads the plaintext through a StreamReader, so the bytes
			// encrypted must be text the reader can decode, such as UTF-8. Malformed base64
			// throws; ReadSymbolFromFile turns that into -1, while ReadSymData passes it on.
			string decryptedData = null;
			if(data == null) return decryptedData;
			//Create an instant of the decrypter [RijndaelManaged Class] 
			RijndaelManaged RMCrypto = new RijndaelManaged();

			//Initialize the bytes to the same values used while encrypting  
   
			byte[] rgbKey = new byte[16]; // placeholder: category file key
   
			byte[] rgbIV = new byte[16]; // placeholder: category file IV
  
			//Create a decryptor interface that has the 
			//Same values as the encrypter that is used  

			ICryptoTransform desencrypt = RMCrypto.CreateDecryptor(rgbKey, rgbIV); 

			// Give the encrypted data which is in the string to decrypt 
  
			byte[] toEncryptedArray = Convert.FromBase64String (data); 

			//Create memory stream to hold the encrypted bytes  
			MemoryStream msDecrypt = new MemoryStream(toEncryptedArray); 
  
			//Create a CryptoStream that will decrypt  

			CryptoStreamMode cryptoStreamModeRead = CryptoStreamMode.Read;

	        CryptoStream csDecrypt = new CryptoStream(msDecrypt, desencrypt, cryptoStreamModeRead); 

			StreamReader srDecrypt = new StreamReader(csDecrypt); 

			//Read from the stream through the StreamReader till the end  
			decryptedData = srDecrypt.ReadToEnd(); 
			RMCrypto.Clear(); // clear all temp variables
			msDecrypt.Close();
			srDecrypt.Close();
			csDecrypt.Close();
			return decryptedData; 
		} 
		public int ReadSymbolFromFile(int index, ref Symbol symbol, long flags)
		{
			return ReadSymbolFromFile(index, ref symbol, flags, false);
		}

		/// <summary>
		/// The index is checked against the header's Count before any records load. A fresh object
		/// has Count 0, so every index is refused until a header has been read. Any exception,
		/// including one from a negative index, gives -1, and fields already copied stay on the
		/// symbol.
		/// </summary>
		public int ReadSymbolFromFile(int index, ref Symbol symbol, long flags, bool doNotOptimize)
		{
			try
			{
				int res = -1;
				if(symbol == null) return res;
				if(IsCategorFile==false) return res;
				if (index >= this.categoryFileHeader.Count) return res;

				if(this.categorySymbol == null)
				{
					this.ReadCategoryFile(false);
					if(this.categorySymbol == null) return res;
				}

				if(index >= this.categorySymbol.Count) return -1;
				CategorySymbol record = (CategorySymbol)this.categorySymbol[index];
				symbol.SymbolHandle = record.SymbolHandle;
				symbol.SymbolType = (SymbolTypeOptions)record.SymbolType;
				symbol.CategoryName = FileName;
				symbol.SymbolIndex = index;
				if((flags & DescriptionFlag) >0) symbol.Description = record.Description;
				if((flags & ThumFlag) >0)
				{
					// The thumbnail and data are copied only when their size is above zero;
					// otherwise the symbol keeps its earlier values.
					if(record.ThumbSize >0)
					{
						symbol.ThumbData = record.ThumbData;
					}
				}
				if((flags & DataFlag) >0)
				{
					if(record.DataSize >0 )
					{
						symbol.Data = DecryptXamlData(record.Data);
					}
				}
			}
			catch(Exception)
			{
				return -1;
			}
			return 1;


		}

		//read out description from file 
		public string ReadSymDesc(int index)
		{
			if(this.categorySymbol == null) this.ReadCategoryFile(false);
			if(this.categorySymbol == null || index >= this.categorySymbol.Count || index < 0)
			{	
				return "";
			}

			string retVal = ((CategorySymbol)categorySymbol[index]).Description;
			return retVal;
		}

		//write description info to file
		public short WriteSymDesc(int index, string description)
		{
			// Writing temp back keeps the change whether CategorySymbol is a class or a struct.
			// The description is also the record's resource key when the file is rewritten. If the
			// file cannot open, the call returns -1 but keeps the change in memory.
			if(this.categorySymbol == null) this.ReadCategoryFile(false);
			if(this.categorySymbol == null || index >= this.categorySymbol.Count || index < 0) return -1;
	
			CategorySymbol temp = (CategorySymbol)this.categorySymbol[index];
			temp.Description = description;
			this.categorySymbol[index] = temp;
			if(this.OpenFile(FileAccess.ReadWrite) == -1) return -1;
			this.WriteCategoryToFile();
			return 1;
		}

		//read out symbol data from file 
		public short ReadSymData(int index, out string symData)
		{
			symData = null;
			if(this.categorySymbol == null) this.ReadCategoryFile(false);
			// The index must fit both the header's SymbolCount and the loaded list. A record with
			// DataSize 0 also returns -1 and leaves symData null.
			if(index >= SymbolCount || index < 0 || this.categorySymbol == null || index >= this.categorySymbol.Count)
			{
			
				return -1;
			}
			CategorySymbol record = (CategorySymbol)categorySymbol[index];
			if(record.DataSize == 0)
			{
				return -1;
			}

			symData = DecryptXamlData(record.Data);
			return 1;

		}

		public int GetIndexFromHandle(long handle)
		{

			if(handle <= 0) return -1;
			if(categorySymbol == null) ReadCategoryFile(false);
			if(categorySymbol == null) return -1;
			for(int i = 0; i < categorySymbol.Count; i++)
			{
				CategorySymbol cs = (CategorySymbol)categorySymbol[i];
				if(cs.SymbolHandle == handle) return i;
			}

			return -1;


		}

		
		//append new symbol record at the end 
		public short AppendSymbol(CategorySymbol symbol)
		{
			if(this.categorySymbol == null) this.ReadCategoryFile(false);
			if(this.categorySymbol == null)
			{
				this.categorySymbol = new ArrayList(1);
				this.categorySymbol.Add(symbol);
			} else
			{
				// An index inside the list inserts the new record there and shifts the later ones
				// up. For example, with three records an index of 1 moves the old records 1 and 2
				// to positions 2 and 3. Any other index appends. The shifted records keep their
				// stored SymbolIndex values.
				if(symbol.SymbolIndex < this.categorySymbol.Count)
				{
					this.categorySymbol.Insert(symbol.SymbolIndex, symbol);
				}
				else
				{
					this.categorySymbol.Add(symbol);
				}
			}

			// The header Count grows only when the file reopens, yet the method returns 1 either
			// way.
			if(this.OpenFile(FileAccess.ReadWrite) != -1)
			{
				//update Count in CategoryHeader
				this.categoryFileHeader.Count += 1;

				this.WriteCategoryToFile();
			}		

			return 1;
		}

		//writes the header and every symbol through the open writer, then closes the file
		private void WriteCategoryToFile()
		{
			//Resource Reader enumerator cannot append one resource, instead create a new
			//resource record and write the whole data back to resource file

			this.resourceWriter.AddResource("001CategoryHeader", this.categoryFileHeader);
			// Needs the resourceWriter opened by OpenFile. The header goes first, then each record
			// keyed by its description, and CloseFile generates the file.
			foreach (CategorySymbol cs in this.categorySymbol)
			{
				this.resourceWriter.AddResource(cs.Description, cs);
			}
			this.CloseFile();
		}

		public void Dispose()
		{
			this.CloseFile();
		}
	}
}
