using System;
using System.IO;
using System.Collections;
using MY_LIB.utils;
namespace MY_LIB.ddtp
{
	/// <summary>
	/// Holds one message as a synchronized Hashtable of keyed values and reads or writes it as: the
	/// "DDTP" signature, one buffer-type byte, a record count, a data-buffer size, then the
	/// records.
	/// </summary>
	public class DDTP
	{
		/// <summary> Gets or sets the switch to enable auto-compression before transmission of a DDTP message
		/// 
		/// </summary>
		/// <param name="AUTO_COMPRESS">
		/// 
		/// </param>
		public static bool AutoCompress
		{
			get
			{
				return DDTP.AUTO_COMPRESS;
			}
			
			set
			{
				DDTP.AUTO_COMPRESS = value;
			}
			
		}
		/// <summary> Retrieve the map with the parameters from the DDTP instance
		/// 
		/// </summary>
		/// <returns>The parameters
		/// 
		/// </returns>
		virtual public System.Collections.Hashtable Data
		{
			get
			{
				return mprtParameter;
			}
			
		}
		/// <summary> Retorna o Request ID para a transacao
		/// 
		/// </summary>
		/// <returns> the request ID
		/// 
		/// </returns>
		/// <summary> Define o Request ID para a transacao
		/// 
		/// </summary>
		/// <param name="value">new value ofrequest ID
		/// 
		/// </param>
		virtual public System.String RequestID
		{
			get
			{
				return StringUtil.nvl(getString(REQUEST_ID_FIELD_NAME), "");
			}
			
			set
			{
				setString(REQUEST_ID_FIELD_NAME, value);
			}
			
		}
		/// <summary> Retorna o Response ID para a transacao
		/// 
		/// </summary>
		/// <returns> the response ID
		/// 
		/// </returns>
		/// <summary> Define o Response ID para a transacao
		/// 
		/// </summary>
		/// <param name="value">new value of Response ID 
		/// 
		/// </param>
		virtual public System.String ResponseID
		{
			get
			{
				return StringUtil.nvl(getString(RESPONSE_ID_FIELD_NAME), "");
			}
			
			set
			{
				setString(RESPONSE_ID_FIELD_NAME, value);
			}
			
		}
		/// <summary> Retorna o conteudo do campo RETURN
		/// 
		/// </summary>
		/// <returns> Conteudo do campo RETURN
		/// 
		/// </returns>
		/// <summary> Armazena o conteudo no campo RETURN
		/// 
		/// </summary>
		/// <param name="value">new value of RETURN field 
		/// 
		/// </param>
		virtual public System.Object Return
		{
			get
			{
				return getObject(RETURN_FIELD_NAME);
			}
			
			set
			{
				setObject(RETURN_FIELD_NAME, value);
			}
			
		}
		/// <summary> Retorna o nome da funcao chamada por este DDTP
		/// 
		/// </summary>
		/// <returns> nome da funcao chamada por este DDTP
		/// 
		/// </returns>
		/// <summary> Define o nome da funcao chamada por este DDTP
		/// 
		/// </summary>
		/// <param name="value">new value of Function Name
		/// 
		/// </param>
		virtual public System.String FunctionName
		{
			get
			{
				return StringUtil.nvl(getString(FUNCTION_FIELD_NAME), "");
			}
			
			set
			{
				setString(FUNCTION_FIELD_NAME, value);
			}
			
		}
		/// <summary> Retorna o nome da classe chamada por este DDTP
		/// 
		/// </summary>
		/// <returns> nome da classe chamada por este DDTP
		/// 
		/// </returns>
		/// <summary> Define o nome da classe chamada por este DDTP
		/// 
		/// </summary>
		/// <param name="value">new value of Class Name 
		/// 
		/// </param>
		virtual public System.String ClassName
		{
			get
			{
				return StringUtil.nvl(getString(CLASS_FIELD_NAME), "");
			}
			
			set
			{
				setString(CLASS_FIELD_NAME, value);
			}
			
		}
		/// <summary> Stores a map with all the params from the DTO in the DDTP
		/// 
		/// <p><b>Attention:</b> This method completely overrides any parameters with the same prefix
		/// 
		/// </summary>
		/// <para> Attention: </para>
		/// <param name="s">Prefix to differentiate the parameters from those previously stored in the DDTP
		/// 
		/// </param>
		/// <param name="mydto">The DTO from which to extract the parameters
		/// 
		/// </param>
		public virtual void  setDTO(System.String s, MyDTO mydto)
		{
			// Both the list and its ".Class" companion entry are removed first, so Add below
			// cannot throw on a duplicate key. If the DTO returns null, the prefix is left with no
			// entry at all.
			getData().Remove(s);
			getData().Remove(s + ".Class");
			// This cast throws if getData() on the DTO returns anything other than an ArrayList or
			// null.
			System.Collections.ArrayList v = (System.Collections.ArrayList) mydto.getData();
			if (v != null)
			{
				getData().Add(s, v);
				getData().Add(s + ".Class", mydto.GetType().Name);
			}
		}
		
		private const System.String ENCODE = "utf-8";
		
		// Buffers are DDTP message fragments. Currently there are only these 2 types of buffers:
		// - plain buffer, for storing plain type ddtp messages
		// - compressed buffer, for storing compressed type ddtp messages
		private const System.String SIGN_SYMBOL = "DDTP";
		
		private const sbyte PLAIN_BUFFER = 0x00;
		private const sbyte COMPRESSED_BUFFER = 0x01;
		// End of buffer types
		// Data of the ddtp messages is represented in 3 different ways:
		// - string
		// - vector - array of objects -
		// - binary data - array of bytes -.
		// The DDTP TYPE symbols are given to the data to differentiate them.
		
		private const sbyte STRING_SYMBOL = 0x00;
		private const sbyte VECTOR_SYMBOL = 0x01;
		private const sbyte BINARY_SYMBOL = 0x02;
		
		// End of ddtp types
		private System.Collections.Hashtable mprtParameter = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
		
		// Level 1 string parameters (Not changeable)
		private const System.String PRIMARY_KEY = "$Var.PrimaryKey$";
		private const System.String REQUEST_ID_FIELD_NAME = "$Var.RequestID$";
		private const System.String RESPONSE_ID_FIELD_NAME = "$Var.ResponseID$";
		private const System.String RETURN_FIELD_NAME = "$Var.Return$";
		private const System.String ERROR_DESCRIPTION_FIELD_NAME = "$Var.Error.Description$";
		/// <summary>
		/// This key has no leading '$', unlike the other reserved keys. Both ends must use the same
		/// spelling for the error context to round-trip.
		/// </summary>
		private const System.String ERROR_CONTEXT_FIELD_NAME = "Var.Error.Context$";
		private const System.String ERROR_INFO_FIELD_NAME = "$Var.Error.Info$";
		private const System.String FUNCTION_FIELD_NAME = "$Var.Function$";
		private const System.String CLASS_FIELD_NAME = "$Var.Class$";
		
		/// <summary> Automatically compress packages that want to be sent through the conection link
		/// 
		/// </summary>
		private static bool AUTO_COMPRESS = false;
		
		
		/// <summary> Create an empty DDTP package.
		/// 
		/// </summary>
		public DDTP()
		{
		}
		
		/// <summary> Validate and create an instance of a DDTP package. 
		/// 
		/// </summary>
		/// <param name="input">Byte array containing the DDTP message
		/// 
		/// </param>
		/// <exception cref="IOException">If the data format is not recognized
		/// 
		/// </exception>
		public DDTP(System.IO.Stream input)
		{
			load(input);
		}
		
		/// <summary> Receive an Store an object of DDTP type by reading from a stream
		/// 
		/// </summary>
		/// <param name="input">Stream to read from 
		/// 
		/// </param>
		/// <exception cref="IOException">If the format of the data in the stream is unknown
		/// 
		/// </exception>
		public virtual void  load(System.IO.Stream input)
		{
			int nRecords;
			byte[] rgBuffer;
			// Locking the stream keeps another thread that locks the same stream from interleaving
			// reads while the header and data buffer are being taken off it.
			lock (input)
			{
				if (!SIGN_SYMBOL.Equals(StringUtil.toString(StreamUtil.getFixedSizeBuffer(input, SIGN_SYMBOL.Length))))
					throw new System.IO.IOException("Not a ddtp package");
				
				// The buffer-type byte is read only to check for end of stream. Compressed and
				// plain buffers are decoded the same way here.
				int flg = input.ReadByte();
				if (flg < 0)
					throw new System.IO.IOException("No data to read");
				
				nRecords = readBufferSize(input);
				
				int bufferSize = readBufferSize(input);
				System.IO.MemoryStream received = new System.IO.MemoryStream();
				// The chunk is capped at 8192 bytes, so a large declared size does not allocate
				// the whole buffer up front. A size of 0 gives an empty chunk and skips the loop.
				sbyte[] chunk = new sbyte[System.Math.Min(bufferSize, 8192)];
				
				int pos = bufferSize;
				while (pos > 0)
				{
					// A read may return fewer bytes than asked for, so the loop runs until the
					// declared size is used up. A negative count means the stream ended early.
					int lidos = SupportClass.ReadInput(input, chunk, 0, System.Math.Min(pos, chunk.Length));
					if (lidos < 0)
					{
						throw new System.IO.IOException("No data to read");
					}
					received.Write(SupportClass.ToByteArray(chunk), 0, lidos);
					pos -= lidos;
				}
				rgBuffer = received.ToArray();
			}
			
			// Records are parsed from an in-memory copy, so checkRemaining can compare sizes
			// against Length and Position. Network streams usually cannot report those.
			System.IO.Stream myIs = new System.IO.MemoryStream(rgBuffer);
			
			while (nRecords > 0)
			{
				/* The data structure is currently the following:
				* - Key size in bytes
				* - Key 
				* -- Type Symbol
				* -- Value Size in bytes
				* -- Value
				* Keys are Encoded in the same way the string values are, 
				* using ENCODE as encoding method.
				*/
				
				int nKeySize = readBufferSize(myIs);
				// The key size is checked against the bytes left before allocating, so a corrupt
				// size fails with an IOException instead of a huge allocation.
				checkRemaining(myIs, nKeySize);
				rgBuffer = StreamUtil.getFixedSizeBuffer(myIs, nKeySize);
				System.String theKey = System.Text.Encoding.UTF8.GetString(rgBuffer, 0, nKeySize);
				// A repeated key in the data overwrites the earlier value instead of throwing.
				Data[theKey] = loadValue(myIs);
				
				// The loop reads exactly nRecords records. Bytes left in the buffer after the last
				// record are ignored.
				--nRecords;
			}
		}
		
		/* reads and returns the Type and Value of the next DDTP data pair 
		* Keys are Encoded in the same way the string values are, 
		* using ENCODE as encoding method.
		*
		**/
		private System.Object loadValue(System.IO.Stream input)
		{
			// Nested vectors are rebuilt with explicit stacks instead of recursion, so deep
			// nesting in the input cannot overflow the call stack.
			System.Collections.Stack openVectors = new System.Collections.Stack();
			System.Collections.Stack pendingCounts = new System.Collections.Stack();
			
			while (true)
			{
				int nType = input.ReadByte();
				if (nType < 0)
				{
					throw new System.IO.IOException("No data to read");
				}
				
				int nValueSize = readBufferSize(input);
				// For vectors the size is an element count, not a byte count. It is still checked
				// against the bytes left, which works because each element takes at least two
				// bytes.
				checkRemaining(input, nValueSize);
				System.Object objValue = null;
				
				if (nType == VECTOR_SYMBOL)
				{
					System.Collections.ArrayList vt = new System.Collections.ArrayList();
					
					// A non-empty vector is opened and filled by the values that follow. An empty
					// vector is complete at once and is attached like a scalar.
					if (nValueSize > 0)
					{
						openVectors.Push(vt);
						pendingCounts.Push(nValueSize);
						continue;
					}
					objValue = vt;
				}
				else if (nType == STRING_SYMBOL)
				{
					objValue = System.Text.Encoding.UTF8.GetString(StreamUtil.getFixedSizeBuffer(input, nValueSize), 0, nValueSize);
				}
				else if (nType == BINARY_SYMBOL)
				{
					objValue = StreamUtil.getFixedSizeBuffer(input, nValueSize);
				}
				else
				{
					throw new System.IO.IOException("Data type not supported");
				}
				
				// attach the value to the enclosing vectors, closing those that are complete
				while (true)
				{
					if (openVectors.Count == 0)
					{
						return objValue;
					}
					System.Collections.ArrayList parent = (System.Collections.ArrayList) openVectors.Peek();
					parent.Add(objValue);
					// When a parent's count reaches zero, the parent is closed and becomes the
					// value attached to its own parent. For example, [[a]] closes both vectors
					// after reading "a".
					int left = (int) pendingCounts.Pop() - 1;
					if (left > 0)
					{
						pendingCounts.Push(left);
						break;
					}
					openVectors.Pop();
					objValue = parent;
				}
			}
		}
		
		/* Checks that a size read from the message fits in the data left in the stream */
		private static void  checkRemaining(System.IO.Stream input, int size)
		{
			// Negative sizes are also rejected. readBufferSize can produce one from five-byte
			// encodings that set bit 31.
			if (size < 0 || size > input.Length - input.Position)
			{
				throw new System.IO.IOException("Value out of range");
			}
		}
		
		/// <summary> Serializa and writes the DDTP message to the out stream.
		/// The 'bCompress' flag is written as the buffer type of the message
		/// 
		/// </summary>
		/// <param name="os">Stream to output the DDTP message
		/// 
		/// </param>
		/// <param name="bCompress">Ask to compress this package or not
		/// 
		/// </param>
		/// <exception cref="IOException">If an error occurred while writing to op stream
		/// 
		/// </exception>
		public virtual void  store(System.IO.Stream os, bool bCompress)
		{
			// Records are serialized to memory first, because the data-buffer size must be written
			// before the records themselves.
			System.IO.MemoryStream theKeys = new System.IO.MemoryStream();
			
			// Create an array to iterate keys
			System.Object[] keys = new System.Object[getData().Keys.Count];
			// Keys are copied to an array first, so nRecords matches the number of records written
			// even though the Hashtable is enumerated.
			getData().Keys.CopyTo(keys, 0);
			int nRecords = keys.Length;
			
			// store keys
			for (int i = 0; i < nRecords; i++)
			{
				// Key size followed by Key		    	
				byte[] rgBuffer = System.Text.Encoding.GetEncoding(ENCODE).GetBytes(keys[i].ToString());
				
				sbyte[] keySize = intToByteArray(rgBuffer.Length);
				theKeys.Write(SupportClass.ToByteArray(keySize), 0, keySize.Length);
				theKeys.Write(rgBuffer, 0, rgBuffer.Length);
				
				// Type of data followed by the value size followed by the data
				// The type of data matters for putting the data back into the original object
				storeValue(theKeys, Data[keys[i]]);
			}
			
			// The header and data are written under a lock on the output stream, so writers that
			// lock the same stream cannot interleave messages.
			lock (os)
			{
				// write symbol
				byte[] convBuffer = SupportClass.ToByteArray(SIGN_SYMBOL);
				os.Write(convBuffer, 0, convBuffer.Length);
				
				// write buffer type
				if (bCompress)
				{
					// Only the flag byte differs. The data buffer is written uncompressed either
					// way.
					os.WriteByte((byte) DDTP.COMPRESSED_BUFFER);
				}
				else
				{
					os.WriteByte((byte) DDTP.PLAIN_BUFFER);
				}
				
				// write records number
				sbyte[] recordsCount = intToByteArray(nRecords);
				os.Write(SupportClass.ToByteArray(recordsCount), 0, recordsCount.Length);
				
				// write data buffer size
				sbyte[] dataBufferSize = intToByteArray(System.Convert.ToInt32(theKeys.Length));
				os.Write(SupportClass.ToByteArray(dataBufferSize), 0, dataBufferSize.Length);
				
				// write data buffer
				byte[] dataBuffer = theKeys.ToArray();
				os.Write(dataBuffer, 0, dataBuffer.Length);
			}
			
			theKeys.Close();
		}
		
		/// <summary> Retrieve the DDTP parameters Map
		/// 
		/// </summary>
		/// <returns> DDTP parameters map
		/// 
		/// </returns>
		public virtual System.Collections.Hashtable getData()
		{
			return this.mprtParameter;
		}
		
		/// <summary> Store a DDTP object to a stream
		/// 
		/// The buffer type written follows the auto-compress switch.
		/// 
		/// </summary>
		/// <exception cref="IOException">if an error occured while writing to the output stream
		/// 
		/// </exception>
		public virtual void  store(System.IO.Stream os)
		{
			store(os, DDTP.AUTO_COMPRESS);
		}
		
		/* Store a mapping of value pairs in a temporary stream
		* Format for each value pair is: Key length, followed by Key, followed by Type symbol, followed by Value size followed by value.
		*
		* Values are of size 'Value size' and type 'Type Symbol' according the the following rules:
		*
		* - String values are encoded using ENCODE as encoding method and take exactly the value size in bytes
		*
		* - Arrays of bytes take the number of bytes that are in the array and the array contents are stored
		* directly in the byte stream.
		*
		* - Array types (Vectors) are enumerated by storedValue of each one of its elements. The number of elements
		* is written in place of the value size field.
		*
		* - All other cases are stored with the .toString() value and treated as String type vars.
		* 
		*/
		
		private void  storeValue(System.IO.Stream os, System.Object objValue)
		{
			// The "is" tests never match null, so a null value falls through to the string branch.
			// The null checks inside each branch are therefore unreachable.
			if (objValue is System.Collections.ArrayList)
			{
				os.WriteByte((byte) VECTOR_SYMBOL);
				if (objValue == null)
				{
					os.WriteByte(0x80);
				}
				else
				{
					System.Collections.ArrayList vt = (System.Collections.ArrayList) objValue;
					sbyte[] intBuffer = intToByteArray(vt.Count);
					os.Write(SupportClass.ToByteArray(intBuffer), 0, intBuffer.Length);
					for (int nIt = 0; nIt < vt.Count; nIt++)
					{
						storeValue(os, vt[nIt]);
					}
				}
			}
			else if (objValue is sbyte[])
			{
				os.WriteByte((byte) BINARY_SYMBOL);
				if (objValue == null)
				{
					os.WriteByte(0x80);
				}
				else
				{
					sbyte[] rgBuffer = (sbyte[]) objValue;
					
					sbyte[] intBuffer = intToByteArray(rgBuffer.Length);
					os.Write(SupportClass.ToByteArray(intBuffer), 0, intBuffer.Length);
					
					os.Write(SupportClass.ToByteArray(rgBuffer), 0, rgBuffer.Length);
				}
			}
			else if (objValue is byte[])
			{
				os.WriteByte((byte) BINARY_SYMBOL);
				if (objValue == null)
				{
					os.WriteByte(0x80);
				}
				else
				{
					byte[] rgBuffer = (byte[]) objValue;
					
					sbyte[] intBuffer = intToByteArray(rgBuffer.Length);
					os.Write(SupportClass.ToByteArray(intBuffer), 0, intBuffer.Length);
					
					os.Write(rgBuffer, 0, rgBuffer.Length);
				}
			}
			else if (objValue is System.Array)
			{
				os.WriteByte((byte) BINARY_SYMBOL);
				if (objValue == null)
				{
					os.WriteByte(0x80);
				}
				else
				{
					sbyte[] rgBuffer = SupportClass.ToSByteArray((System.Array) objValue);
					
					sbyte[] intBuffer = intToByteArray(rgBuffer.Length);
					os.Write(SupportClass.ToByteArray(intBuffer), 0, intBuffer.Length);
					
					os.Write(SupportClass.ToByteArray(rgBuffer), 0, rgBuffer.Length);
				}
			}
			else
			{
				// All other objects are written as their ToString() text. On load they come back
				// as strings, so a number stored here is read back as text.
				os.WriteByte((byte) STRING_SYMBOL);
				if (objValue == null)
				{
					os.WriteByte(0x80);
				}
				else
				{
					byte[] rgBuffer = System.Text.Encoding.GetEncoding(ENCODE).GetBytes(objValue.ToString());
					
					sbyte[] intBuffer = intToByteArray(rgBuffer.Length);
					os.Write(SupportClass.ToByteArray(intBuffer), 0, intBuffer.Length);
					
					os.Write(rgBuffer, 0, rgBuffer.Length);
				}
			}
		}
		
		/* Read the next integer from the stream. 
		* The function checks the value found to decide wether to add it
		* to the buffer size or to terminate, following the rules of 
		* integer encoding.
		*/
		private static int readBufferSize(System.IO.Stream input)
		{
			// Decodes the big-endian, 7-bit variable-length integer written by intToByteArray.
			// Bytes with the high bit clear continue the number, and the first byte with the high
			// bit set ends it. For example, 0x02 0xAC reads as (2 << 7) | 0x2C = 300.
			int result = 0;
			int sizeCount = 0;
			
			int byteRead = input.ReadByte();
			
			while (byteRead >= 0)
			{
				// A fifth byte whose 7 data bits exceed 15 would push past 32 bits and is
				// rejected. Longer runs fail here as well.
				if ((byteRead & 0x7f) > 15 && sizeCount > 3)
				{
					throw new System.IO.IOException("Value out of range");
				}
				
				sizeCount++;
				result = (result << 7) | (byteRead & 0x7f);
				
				// This tests the byte as read (0 to 255): a value above 127 has the high bit set,
				// which ends the number.
				if (byteRead > 127)
				{
					break;
				}
				
				byteRead = input.ReadByte();
			}
			
			if (byteRead < 0)
			{
				throw new System.IO.IOException("No data to read");
			}
			return result;
		}
		
		/* Converts an integer to an array of bytes that represent a compressed integer
		* according to the following rule:
		* - A byte is used for every 7 bits, where bit 8 is set only on the last byte
		*	The bits are extracted from the number starting from the ones
		*	 with higher significance.
		*	- Store the bytes in order with the first byte having the most significance and the last
		*	  byte having the less significance
		*/
		private static sbyte[] intToByteArray(int i)
		{
			sbyte[] b = null;
			
			// The 5-byte form is used above 0x7f << 21. Each shorter form covers values up to 0x7f
			// shifted by 7 fewer bits. Negative values fall to the 1-byte branch and keep only
			// their low 7 bits.
			if (i > (0x7f << 21))
			{
				b = new sbyte[5];
				b[4] = (sbyte) (0x80 | (0x7f & i));
				i = SupportClass.URShift(i, 7);
				b[3] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[2] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[1] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[0] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
			}
			else if (i > (0x7f << 14))
			{
				b = new sbyte[4];
				b[3] = (sbyte) (0x80 | (0x7f & i));
				i = SupportClass.URShift(i, 7);
				b[2] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[1] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[0] = (sbyte) (0x7f & i);
			}
			else if (i > (0x7f << 7))
			{
				b = new sbyte[3];
				b[2] = (sbyte) (0x80 | (0x7f & i));
				i = SupportClass.URShift(i, 7);
				b[1] = (sbyte) (0x7f & i);
				i = SupportClass.URShift(i, 7);
				b[0] = (sbyte) (0x7f & i);
			}
			else if (i > 0x7f)
			{
				b = new sbyte[2];
				// For example, 300 gives b[1] = 0x80 | 0x2C = 0xAC and b[0] = 0x02.
				b[1] = (sbyte) (0x80 | (0x7f & i));
				i = SupportClass.URShift(i, 7);
				b[0] = (sbyte) (0x7f & i);
			}
			else
			{
				b = new sbyte[1];
				b[0] = (sbyte) (0x80 | (0x7f & i));
			}
			return b;
		}
		
		/* Removes a named variable from the stored params */
		public virtual void  removeValue(System.String paramName)
		{
			Data.Remove(paramName);
		}
		
		/* Removes all the params from the object containing the params */
		public virtual void  clear()
		{
			Data.Clear();
		}
		
		/* Retrieves the value of the object named with param */
		public virtual System.Object getObject(System.String paramName)
		{
			return Data[paramName];
		}
		
		/* Adds an object identified with param to the object containing the params */
		public virtual void  setObject(System.String paramName, System.Object obj)
		{
			// Storing null removes the key. Getters then return null, and getLong and getInt
			// throw.
			Data.Remove(paramName);
			
			if (obj != null)
			{
				Data[paramName] = obj;
			}
		}
		
		/* Retrieves the value of the binary object named with param */
		public virtual byte[] getByteArray(System.String paramName)
		{
			System.Object obj = getObject(paramName);
			
			if (obj == null)
			{
				return null;
			}
			
			if (obj is sbyte[])
			{
				return SupportClass.ToByteArray((sbyte[]) obj);
			}
			
			return ((byte[]) obj);
		}
		
		/* Adds a binary type object identified with param to the object containing the params */
		public virtual void  setByteArray(System.String paramName, sbyte[] btValue)
		{
			Data.Remove(paramName);
			
			if (btValue != null)
			{
				Data[paramName] = btValue;
			}
		}
		
		/* Retrieves the value of the string object named with param */
		public virtual System.String getString(System.String paramName)
		{
			System.Object obj = getObject(paramName);
			
			if (obj == null)
			{
				return null;
			}
			
			if (obj is sbyte[])
			{
				// Each byte becomes one char, so multi-byte UTF-8 text stored as bytes is not
				// decoded.
				return new System.String(SupportClass.ToCharArray(SupportClass.ToByteArray((sbyte[]) obj)));
			}
			
			return obj.ToString();
		}
		
		/* Retrieves the value of the Boolean object named with param */
		public virtual bool getBoolean(System.String paramName)
		{
			System.String s = getString(paramName);
			
			// Only the exact lowercase text "true" counts as true. Anything else, including a
			// missing key, gives false.
			if ((s != null) && s.Equals("true"))
			{
				return true;
			}
			
			return false;
		}
		
		/* Adds a String type object identified with param to the object containing the params */
		public virtual void  setString(System.String paramName, System.String val)
		{
			Data.Remove(paramName);
			
			if (val != null)
			{
				Data[paramName] = val;
			}
		}
		
		/* Adds a Boolean type object identified with param to the object containing the params */
		public virtual void  setBoolean(System.String paramName, bool val)
		{
			Data.Remove(paramName);
			
			if (val)
			{
				Data[paramName] = "true";
			}
			else
			{
				Data[paramName] = "false";
			}
		}
		
		/* Retrieves the value of the ArrayList object named with param */
		public virtual System.Collections.ArrayList getVector(System.String paramName)
		{
			System.Object obj = getObject(paramName);
			
			if (obj == null || !(obj is System.Collections.ArrayList))
			{
				return null;
			}
			
			return (System.Collections.ArrayList) obj;
		}

        public virtual void setVector(System.String paramName, System.Collections.ArrayList vtValue)
        {
            Data.Remove(paramName);

            if (vtValue != null)
            {
                Data[paramName] = vtValue;
            }
        }
		
		/* Retrieves an Exception that occurred on the server side */
		public virtual AppException getException()
		{
			// The description alone decides whether an error is present. Context and info may be
			// null.
			System.String strErrDescription = getString(ERROR_DESCRIPTION_FIELD_NAME);
			
			if (strErrDescription == null)
			{
				return null;
			}
			
			System.String strErrContext = getString(ERROR_CONTEXT_FIELD_NAME);
			
			System.String strErrInfo = getString(ERROR_INFO_FIELD_NAME);
			
			return new AppException(strErrDescription, strErrContext, strErrInfo);
		}
		
		/* Sets an Exception that happened on the server side */
		public virtual void  setException(System.Exception e)
		{
			if (e is AppException)
			{
				setString(ERROR_DESCRIPTION_FIELD_NAME, ((AppException) e).getReason());
				setString(ERROR_CONTEXT_FIELD_NAME, ((AppException) e).getContext());
				setString(ERROR_INFO_FIELD_NAME, ((AppException) e).getInfo());
			}
			else
			{
				// For other exception types only the message is stored, so context and info keep
				// any earlier values.
				setString(ERROR_DESCRIPTION_FIELD_NAME, e.Message);
			}
		}
		
		/* Identifies the request with a primary key so that the response
		* can be tracked back to the request. This string will be included
		* in the response and may be used to track the response
		*/
		public virtual void  setPrimaryKey(System.String value)
		{
			setString(PRIMARY_KEY, value);
		}
		public virtual void  setPrimaryKey(long value)
		{
			setString(PRIMARY_KEY, System.Convert.ToString(value));
		}
		public virtual void  setPrimaryKey(int value)
		{
			setString(PRIMARY_KEY, System.Convert.ToString(value));
		}
		
		/* Get the primary key string*/
		public virtual System.String getPrimaryKey()
		{
			return getString(PRIMARY_KEY);
		}
		
		public virtual void  setLong(System.String paramName, long value)
		{
			setString(paramName, System.Convert.ToString(value));
		}
		
		public virtual long getLong(System.String paramName)
		{
			System.String sLong = getString(paramName);
			
			if (sLong == null)
				throw new System.Exception("No param " + paramName.ToUpper() + " found.");
			
			return System.Int64.Parse(sLong);
		}
		
		/// <summary>
		/// The parameter takes a long, but getInt parses the value as Int32. Values outside the int
		/// range fail when read back.
		/// </summary>
		public virtual void  setInt(System.String paramName, long value)
		{
			setString(paramName, System.Convert.ToString(value));
		}
		
		public virtual int getInt(System.String paramName)
		{
			System.String sLong = getString(paramName);
			
			if (sLong == null)
				throw new System.Exception("No param " + paramName.ToUpper() + " found.");
			
			return System.Int32.Parse(sLong);
		}
		
		public virtual void  setDate(System.String paramName, System.DateTime value)
		{
			// A DateTime is a value type and never equals DBNull.Value, so this return is never
			// taken.
			if (value.Equals(System.DBNull.Value)) return ;
			// The date is stored as Ticks text. Kind and offset are lost on the round trip.
			setString(paramName, System.Convert.ToString(value.Ticks));
		}
		
		public virtual System.DateTime getDate(System.String paramName)
		{
			System.String sDate = getString(paramName);
			
			// A missing key gives the current time, not an error.
			if (sDate == null)
				return System.DateTime.Now;
			
			try
			{
                System.DateTime d = new System.DateTime(System.Int64.Parse(sDate));
				return d;
			}
			catch (System.Exception)
			{
				throw new System.Exception("Param " + paramName.ToUpper() + " is not a date value");
			}
		}
	}
}
