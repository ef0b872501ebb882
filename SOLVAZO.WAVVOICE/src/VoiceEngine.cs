/*
 * The constructor loads a plain word-replacement table and a TripleDES-encrypted index of clip
 * offsets, and keeps the clip bank open for reading. processWords rewrites each space-separated
 * token into speakable words. It tries the phone, number, date, fraction, number-with-suffix and
 * mixed converters in that order, falls back to the replacement table, and uses NumberToWords for
 * every numeric reading. toVoice looks each resulting word up in the index and appends its raw
 * bytes, and saveToFile puts a PCM header in front. speak and speakInWinCE write that file and
 * hand it to the matching PlaySound wrapper. Nothing is spoken unless the engine was built with
 * the matching key and a folder holding the data files.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Media;

namespace SOLVAZO.WAVVOICE
{

	public class VoiceEngine
	{
		#region variables
		/// <summary>
		/// Characters that remove deletes anywhere in a token, and of which removeMatchEnd drops a
		/// single trailing one.
		/// </summary>
		private static char[] listRemove = ".,:;'!?\\\"`~*&#[](){}<>".ToCharArray();
		/// <summary>
		/// Only quote and bracket characters; removeBound strips these anywhere in a token before
		/// the converters run, so trailing '.', ',' or ':' survive for removeMatchEnd to handle.
		/// </summary>
		private static char[] listBound = "\"'[](){}<>".ToCharArray();
		private string pathToWave;
		/// <summary>
		/// The constructor loads its tables only when the caller's key equals this value.
		/// </summary>
		private string AUTHEN_KEY = "AUTHEN_KEY_PLACEHOLDER";
		/// <summary>
		/// fi and br stay open for the engine's lifetime because toVoice seeks into the clip bank
		/// on every word.
		/// </summary>
		private System.IO.FileStream fi = null;
		private System.IO.BinaryReader br = null;
		/// <summary>
		/// Maps an exact word string to the OneWord offset and length of its clip in voice.dat;
		/// when the index repeats a word, the first entry wins.
		/// </summary>
		private System.Collections.Hashtable voiceIndex = new System.Collections.Hashtable();
		/// <summary>
		/// Maps a lowercased token to replacement text from voice.spec; when the file repeats a
		/// key, the first line wins.
		/// </summary>
		private System.Collections.Hashtable voiceSpec = new System.Collections.Hashtable();
		#endregion
		#region Construction
		/// <summary>
		/// With a mismatched key both tables stay empty, so toVoice returns an empty array for any
		/// text. Load errors are printed and swallowed, leaving whatever entries were read before
		/// the failure.
		/// </summary>
		public VoiceEngine(String checkKey, String path)
		{
			pathToWave = path;
			if (!checkKey.Equals(this.AUTHEN_KEY))
			{
			}
			else
			{
				StreamReader voiceIndexFi = null;
				try
				{
					System.String datPath = path + @"/voice.dat";
					System.String idxPath = path + @"/voice.idx";
					System.String specPath = path + @"/voice.spec";
					fi = new FileStream(datPath, FileMode.Open, FileAccess.Read);
					br = new System.IO.BinaryReader(fi);
					FileStream fs;
					// voice.spec is optional; each line is key|text, and a line without '|' throws
					// inside this try, which ends spec loading at that line.
					if (System.IO.File.Exists(specPath))
					{
						FileStream specr = null;
						try
						{
							specr = new FileStream(specPath, FileMode.Open, FileAccess.Read);
							System.IO.StreamReader specFi = new System.IO.StreamReader(specr, System.Text.Encoding.UTF8);
							System.String s = null;
							while ((s = specFi.ReadLine()) != null)
							{
								char[] sep = new char[]{'|'};
								System.String[] line = s.Split(sep);
								System.String key = line[0].ToLower();
								if (!voiceSpec.ContainsKey(key))
								{
									voiceSpec.Add(key, line[1]);
								}
							}
						}
						catch (System.Exception)
						{
						}
						finally
						{
							if (specr != null) specr.Close();
						}
					}
					// The index is decrypted as it streams, so each decrypted line must be
					// start|length|word; a malformed line ends index loading through the outer
					// catch.
					TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
					tdes.Key = SecureData.toBytes(SecureData.TDES_KEY);
                    tdes.IV = SecureData.toBytes(SecureData.TDES_IV);
					
                    fs = System.IO.File.OpenRead(idxPath);
                    CryptoStream cs = new CryptoStream(fs, tdes.CreateDecryptor(), CryptoStreamMode.Read);
                    voiceIndexFi = new StreamReader(cs, System.Text.Encoding.UTF8);
					
					System.String l = null;
					while ((l = voiceIndexFi.ReadLine()) != null)
					{
						char[] sep = new char[]{'|'};
						System.String[] line = l.Split(sep);
						VoiceEngine.OneWord ow = new VoiceEngine.OneWord();
						ow.StartAt =System.Convert.ToInt32(line[0]);
						ow.Len =System.Convert.ToInt32(line[1]);
						System.String word = line[2];
						if (!voiceIndex.ContainsKey(word))
						{
							voiceIndex.Add(word, ow);
						}
					}
				}
				catch (System.Exception e)
				{
                    Console.WriteLine(e.Message);
				}
				finally
				{
					if (voiceIndexFi != null) voiceIndexFi.Close();
				}
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Returns null for null or empty text, otherwise an array (possibly empty) of the clip
		/// bytes of every known word, joined in order with no gap or header. Words missing from the
		/// index are silently skipped.
		/// </summary>
		public byte[] toVoice(System.String text)
		{
			if (text == null || text.Equals(""))
				return null;
			text = processWords(text);
			char[] sep = new char[]{' '};
			// processWords leaves trailing and double spaces, so empty pieces appear here and are
			// skipped.
			System.String[] words = text.Split(sep);
			byte[] buff = new byte[0];
			for (int i = 0; i < words.Length; i++)
			{
				System.String word = words[i].Trim();
				if (!word.Equals(""))
				{
					if (voiceIndex.ContainsKey(word))
					{
						VoiceEngine.OneWord ow = (VoiceEngine.OneWord) voiceIndex[word];
						if (ow != null)
						{
							// The seek and read must stay together, because br is shared by every
							// call.
							this.br.BaseStream.Seek(ow.StartAt, System.IO.SeekOrigin.Begin);
							byte[] wordData = br.ReadBytes(ow.Len);
							byte[] joined = new byte[buff.Length + wordData.Length];
							System.Array.Copy(buff, joined, buff.Length);
							System.Array.Copy(wordData, 0, joined, buff.Length, wordData.Length);
							buff = joined;
						}
					}
				}
			}
			return buff;
		}

		/// <summary>
		/// The header declares mono 8-bit PCM at 11025 Hz, so the clip bytes are written raw after
		/// it. With null data (empty text), data.Length throws and the method returns false.
		/// </summary>
		public bool saveToFile(String text, String outfile)
		{
			byte[] data = toVoice(text);
			FileStream fos = null;
			try
			{
				fos = new FileStream(outfile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				BinaryWriter bw = new System.IO.BinaryWriter(fos);
				int riffSize = data.Length + 36; // the file less its first 8 bytes
				short channels = 1;
				int sampleRate = 11025;
				int dataSize = data.Length;
				short bitsPerSample = 8;
				bw.Write(new char[]{'R', 'I', 'F', 'F'});
				bw.Write(riffSize);
				bw.Write(new char[]{'W', 'A', 'V', 'E', 'f', 'm', 't', ' '});
				bw.Write(16); // subchunk 1 size
				bw.Write((short) (1)); // audio format (1 = PCM)
				bw.Write(channels); // number of channels
				bw.Write(sampleRate); // sample rate
				bw.Write(sampleRate*(bitsPerSample*channels/8)); // byte rate
				bw.Write((short) (bitsPerSample*channels/8)); // block align
				bw.Write(bitsPerSample); // bits per sample
				bw.Write(new char[]{'d', 'a', 't', 'a'});
				bw.Write(dataSize);
				bw.Write(data);
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
			finally
			{
				if (fos != null) fos.Close();
			}
		}
		
		public void speak(String text)
		{
			// Fixed output path, rewritten on every call; PlaySound runs synchronously, so speak
			// returns only after playback ends.
			System.String fOut = "c:\\message.wav";
			if (saveToFile(text, fOut))
			{
				WindowVoicePlayer.Play(fOut);
			}
		}
		
		private void playVoice(System.String fileName)
		{
			// SoundPlayer.Play starts playback on another thread and returns at once.
			System.Media.SoundPlayer p = new SoundPlayer(fileName);
            p.Play();
		}
		#region WINCE
		public void speakInWinCE(String text)
		{
			// Relative name, so the file lands in the process's current folder.
			System.String fOut = "message.wav";
			if (saveToFile(text, fOut))
			{
				WinCEVoicePlayer.Play(fOut);
			}
		}
		#endregion
		/// <summary>
		/// The order of the converters matters: the first non-null result wins. For example
		/// "0912345678" is 10 characters and matches the phone pattern, so it is read digit by
		/// digit rather than as one integer. Unmatched tokens are looked up in voiceSpec first as
		/// given, then with listRemove characters stripped, otherwise the stripped token is kept.
		/// The result ends with a space.
		/// </summary>
		public System.String processWords(System.String text)
		{
			if (text == null || text.Equals(""))
				return "";
			char[] sep = new char[]{' '};
			System.String[] words = text.Split(sep);
			System.String tmp = "";
			for (int i = 0; i < words.Length; i++)
			{
				System.String word = words[i].Trim().ToLower();
				if (!word.Equals(""))
				{
					System.String trans = null;
					if ((trans = toWordIfPhoneNo(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else if ((trans = toWordIfNumber(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else if ((trans = toWordIfDate(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else if ((trans = toWordIfSlash(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else if ((trans = toWordIfSpecNumber(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else if ((trans = toWordIfContainNumber(removeBound(word))) != null)
					{
						tmp = tmp + trans + " ";
					}
					else
					{
						System.String wordWithoutSpecChars = this.remove(word);
						if (voiceSpec.Contains(word))
						{
							tmp = tmp + voiceSpec[word] + " ";
						}
						else if (voiceSpec.Contains(wordWithoutSpecChars))
						{
							tmp = tmp + voiceSpec[wordWithoutSpecChars] + " ";
						}
						else
						{
							tmp = tmp + wordWithoutSpecChars + " ";
						}
					}
				}
			}
			return tmp;
		}
		/// <summary>
		/// Deletes every listRemove character wherever it occurs, e.g. "(a.b)" becomes "ab".
		/// </summary>
		private System.String remove(System.String word)
		{
			System.String tmp = "";
			char[] c = word.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				bool found = false;
				for (int j = 0; j < listRemove.Length; j++)
				{
					if (c[i] == listRemove[j])
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					tmp = tmp + System.Convert.ToString(c[i]);
				}
			}
			return tmp;
		}
		private System.String removeBound(System.String word)
		{
			System.String tmp = "";
			char[] c = word.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				bool found = false;
				for (int j = 0; j < listBound.Length; j++)
				{
					if (c[i] == listBound[j])
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					tmp = tmp + System.Convert.ToString(c[i]);
				}
			}
			return tmp;
		}
		/// <summary>
		/// Drops only one trailing punctuation mark: "5." becomes "5" but "5.." becomes "5.".
		/// </summary>
		private System.String removeMatchEnd(System.String word)
		{
			if (word == null || word.Length == 0)
				return word;

			char[] c = word.ToCharArray();
			bool found = false;
			for (int j = 0; j < listRemove.Length; j++)
			{
				if (c[c.Length - 1] == listRemove[j])
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				return word;
			}
		
			return word.Substring(0, word.Length - 1);
		}
		/// <summary>
		/// Handles a leading number followed by a digit-free suffix. For "5kg", tmp is "5" and ns
		/// is "kg", and the suffix is looked up as "kg." (one trailing mark removed, a '.'
		/// appended), so voiceSpec entries for units must carry that dot. Without an entry the
		/// output is "năm kg.". Returns null when the token starts with a non-digit, when digits
		/// follow the suffix or when the number does not parse.
		/// </summary>
		private System.String toWordIfSpecNumber(System.String word)
		{
			char[] ca = word.ToCharArray();
			System.String tmp = "";
			System.String ns = "";
			for (int i = 0; i < ca.Length; i++)
			{
				if (isNumber(ca[i]) || ca[i] == '.')
					tmp = tmp + System.Convert.ToString(ca[i]);
				else
				{
					if (i == 0)
						return null;
					ns = word.Substring(i);
					if (isContainNumber(ns))
						return null;
					break;
				}
			}
			System.String o = toWordIfNumber(tmp);
			if (o == null)
				return null;
			ns = removeMatchEnd(ns).Trim() + ".";
			if (voiceSpec.Contains(ns))
			{
				o = o + " " + voiceSpec[ns];
			}
			else
			{
				o = o + " " + ns;
			}
			return o;
		}
		/// <summary>
		/// The slash must come after position 0, and both halves must parse as UInt32: "3/4" gives
		/// "ba trên bốn".
		/// </summary>
		private System.String toWordIfSlash(System.String word)
		{
			if (word.IndexOf("/") > 0)
			{
				char[] slashSep = new char[]{'/'};
				System.String[] tmp = word.Split(slashSep);
				if (tmp.Length == 2 && isNumber(tmp[0]) && isNumber(tmp[1]))
				{
					return NumberToWords.toWords(System.Convert.ToUInt32(tmp[0])) + " trên " + NumberToWords.toWords(System.Convert.ToUInt32(tmp[1]));
				}
			}
			return null;
		}
		/// <summary>
		/// Splits the token into digit runs (a '.' directly after a digit stays in the run) and
		/// other runs. "a12b" becomes "a 12 b", and "v1.5x" becomes "v 1.5 x". Runs with a dot are
		/// read as decimal numbers, other numeric runs digit by digit, and the rest through
		/// voiceSpec or letter by letter, so "a12b" gives "a một hai b".
		/// </summary>
		private System.String toWordIfContainNumber(System.String word)
		{
			System.String tmp = "";
			char[] c = word.ToCharArray();
			bool found = false;
			for (int i = 0; i < c.Length; i++)
			{
				if (isNumber(c[i]))
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				return null;
			}
			bool lastCharIsNumber = false;
			System.String tmp2 = "";
			for (int i = 0; i < c.Length; i++)
			{
				bool number = isNumber(c[i]);
				if (number)
				{
					if (tmp2.Equals("") || lastCharIsNumber)
					{
						tmp2 = tmp2 + c[i];
						lastCharIsNumber = number;
					}
					else
					{
						tmp = tmp + tmp2 + " ";
						tmp2 = System.Convert.ToString(c[i]);
						lastCharIsNumber = number;
					}
				}
				else
				{
					// Because lastCharIsNumber is required true here, the last clause reduces to
					// c[i] != '.', which keeps a dot attached to the digits before it.
					if (!tmp2.Equals("") && lastCharIsNumber && (c[i] != '.' || !lastCharIsNumber))
					{
						tmp = tmp + tmp2 + " ";
						tmp2 = System.Convert.ToString(c[i]);
						lastCharIsNumber = number;
					}
					else
					{
						tmp2 = tmp2 + c[i];
						if (c[i] == '.')
						{
							lastCharIsNumber = true;
						}
						else
						{
							lastCharIsNumber = number;
						}
					}
				}
			}
			if (!tmp2.Equals(""))
			{
				tmp = tmp + tmp2;
			}
			char[] spaceSep = new char[]{' '};
			System.String[] parts = tmp.Split(spaceSep);
			tmp = "";
			for (int i = 0; i < parts.Length; i++)
			{
				System.String word2 = parts[i];
				System.String trans = toWordIfNumber(word2);
				if (trans != null)
				{
					if (word2.IndexOf(".") >= 0)
					{
						tmp = tmp + trans + " ";
					}
					else
					{
						tmp = tmp + speakPhoneNo(word2) + " ";
					}
				}
				else
				{
					if (voiceSpec.Contains(word2))
					{
						tmp = tmp + voiceSpec[word2] + " ";
					}
					else
					{
						tmp = tmp + this.splitToChars(word2) + " ";
					}
				}
			}
			return tmp.Trim();
		}
		/// <summary>
		/// Each character is replaced by its voiceSpec entry if it has one and kept as itself
		/// otherwise, separated by spaces.
		/// </summary>
		private System.String splitToChars(System.String oneWord)
		{
			System.String s = "";
			char[] c = oneWord.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				System.String ch = System.Convert.ToString(c[i]);
				if (voiceSpec.Contains(ch))
				{
					s = s + voiceSpec[ch] + " ";
				}
				else
				{
					s = s + ch + " ";
				}
			}
			return s.Trim();
		}
		/// <summary>
		/// ASCII digits only, so other Unicode digits are treated as letters.
		/// </summary>
		private bool isNumber(char c)
		{
			return c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c == '9';
		}
		/// <summary>
		/// True whenever Convert.ToUInt32 succeeds, so values above 4294967295 or negative values
		/// give false.
		/// </summary>
		private bool isNumber(System.String value)
		{
			try
			{
				System.Convert.ToUInt32(value);
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// One trailing punctuation mark is ignored first, then any ASCII digit counts.
		/// </summary>
		private bool isContainNumber(System.String word)
		{
			word = removeMatchEnd(word);
			char[] c = word.ToCharArray();
			bool found = false;
			for (int i = 0; i < c.Length; i++)
			{
				if (isNumber(c[i]))
				{
					found = true;
					break;
				}
			}
			return found;
		}
		private System.String toWordIfPhoneNo(System.String word)
		{
			word = word.Trim();
			System.Text.RegularExpressions.Regex pattern1 =
				new System.Text.RegularExpressions.Regex("^0[0-9]+$");
			System.Text.RegularExpressions.Regex pattern2 =
				new System.Text.RegularExpressions.Regex("^[+][8][4][0-9]+$");
			// && binds tighter than ||, so this returns null when neither pattern matches or the
			// token is shorter than 8 characters.
			if (!pattern2.IsMatch(word) && !pattern1.IsMatch(word) 
				|| word.Length < 8)
			{
				return null;
			}
			return this.speakPhoneNo(word);
		}
		/// <summary>
		/// Reads each digit alone, with "không" for 0 and "năm" for 5 ("090" gives "không chín
		/// không"). Any non-digit character makes the whole result null.
		/// </summary>
		private System.String speakPhoneNo(System.String phoneNo)
		{
			phoneNo = phoneNo.Trim();
			System.String tmp = "";
			System.String[] digs = new System.String[]{"không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín"};
			for (int i = 0; i < phoneNo.Length; i++)
			{
				int d = - 1;
				try
				{
					System.String x = phoneNo.Substring(i, 1);
					d = System.Convert.ToInt32(x);
					tmp = tmp + digs[d] + " ";
				}
				catch (System.Exception)
				{
					return null;
				}
			}
			return tmp.Trim();
		}
		/// <summary>
		/// After one trailing mark is dropped, a '.' past position 0 selects a double parse and
		/// anything else an Int32 parse; both use the current culture. "12." gives "mười hai",
		/// while ".5" fails the Int32 parse and gives null.
		/// </summary>
		private System.String toWordIfNumber(System.String word)
		{
			word = this.removeMatchEnd(word);
			if (word.IndexOf(".") > 0)
			{
				try
				{
					double d = System.Convert.ToDouble(word);
					return NumberToWords.toWords(d);
				}
				catch (System.Exception)
				{
					return null;
				}
			}
			else
			{
				try
				{
					int i = System.Convert.ToInt32(word);
					return NumberToWords.toWords(i);
				}
				catch (System.Exception)
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Tries the exact formats in order and returns the first that parses. A null provider
		/// means the current culture, and '/' and ':' in a custom format stand for that culture's
		/// separators.
		/// </summary>
		private System.String toWordIfDate(System.String word)
		{
			word = this.removeMatchEnd(word);
			try
			{
				System.DateTime dt = System.DateTime.ParseExact(word, "dd/MM/yyyy HH:mm:ss", null);
                return this.speakDate(dt) + " " + this.speakTime(dt);
			}
			catch (System.Exception)
			{
			}
			try
			{
				System.DateTime dt = System.DateTime.ParseExact(word, "dd/MM/yyyy", null);
				return this.speakDate(dt);
			}
			catch (System.Exception)
			{
			}
			try
			{
				System.DateTime dt = System.DateTime.ParseExact(word, "HH:mm:ss", null);
				return this.speakTime(dt, true);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
			try
			{
				System.DateTime dt = System.DateTime.ParseExact(word, "HH:mm", null);
				return this.speakTime(dt, false);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
			return null;
		}
		/// <summary>
		/// Reformats to dd/MM/yyyy and reads each part as a number: 05/03/2021 gives "năm tháng ba
		/// năm hai nghìn không trăm hai mươi mốt".
		/// </summary>
		private System.String speakDate(System.DateTime dt)
		{
			System.String tmp = System.String.Format("{0:dd/MM/yyyy}", dt);
			char[] slashSep = new char[]{'/'};
			System.String[] parts = tmp.Split(slashSep);
			return NumberToWords.toWords(System.Convert.ToUInt32(parts[0])) + " tháng " + NumberToWords.toWords(System.Convert.ToUInt32(parts[1])) + " năm " + NumberToWords.toWords(System.Convert.ToUInt32(parts[2]));
		}
		private System.String speakTime(System.DateTime tm)
		{
			return this.speakTime(tm, true);
		}
		/// <summary>
		/// "08:30" gives "tám giờ ba mươi phút", and a zero part reads as "không".
		/// </summary>
		private System.String speakTime(System.DateTime tm, bool includeSecond)
		{
			System.String tmp = System.String.Format("{0:HH mm ss}", tm);
			char[] spaceSep = new char[]{' '};
			System.String[] parts = tmp.Split(spaceSep);
			System.String s = NumberToWords.toWords(System.Convert.ToUInt32(parts[0])) + " giờ " + NumberToWords.toWords(System.Convert.ToUInt32(parts[1])) + " phút";
			if (includeSecond)
			{
				s = s + " " + NumberToWords.toWords(System.Convert.ToUInt32(parts[2])) + " giây";
			}
			return s;
		}
		#region OneWord
		/// <summary>
		/// Byte offset and length of one word's clip inside voice.dat.
		/// </summary>
		private class OneWord
		{
			private int startAt;
			private int len;
			public int StartAt
			{
				get { return startAt; }
				set { startAt = value; }
			}
			public int Len
			{
				get { return len; }
				set { len = value; }
			}
		}
		#endregion
		#endregion
	}
	public class NumberToWords
	{
		#region Methods
		/// <summary>
		/// The fractional digits come from the text form of input with '.' as the separator. A
		/// single leading zero is read by reading the digits with that zero changed to 1 and
		/// cutting the first word: for 1.05, "15" reads "mười lăm", which is cut to "lăm", giving
		/// "một phẩy không lăm".
		/// </summary>
		public static System.String toWords(double input)
		{
			if (input < 0)
				return "âm " + toWords(- input);
			long intPart = (long) input;
			System.String strResult = "";
			System.String strInput = System.Convert.ToString(input);
			System.String str2 = strInput.Replace(".", " ");
			if (input > intPart)
			{
				System.String decPart = str2.Substring(str2.IndexOf(" ") + 1);
				if (decPart.StartsWith("0"))
				{
					decPart = 1 + decPart.Substring(1);
					System.String tmp = toWords(System.Convert.ToUInt32(decPart));
					tmp = tmp.Substring(tmp.IndexOf(" ")).Trim();
					strResult = toWords(intPart).Trim() + " phẩy không " + tmp;
				}
				else
				{
					strResult = toWords(intPart).Trim() + " phẩy " + toWords(System.Convert.ToUInt32(decPart));
				}
			}
			else
			{
				strResult = toWords(intPart);
			}
			return strResult;
		}
		/// <summary>
		/// Digits are stored least significant first and read in groups of three, each followed by
		/// its scale word. Zero gives "không ", and group 0 leaves a trailing space. For
		/// example 1005 is stored as digits 5,0,0,1: the low group reads "không trăm linh năm" and
		/// the next "một", giving "một nghìn không trăm linh năm".
		/// </summary>
		public static System.String toWords(long inputNumber)
		{
			System.String[] strUnits = new System.String[]{"", "nghìn", "triệu", "tỷ", "nghìn tỷ", "triệu tỷ", "nghìn triệu tỷ", "tỷ tỷ"};
			byte[] bArrNumber = new byte[30];
			byte bLen = 0;
			bool bNegativeNumber = inputNumber < 0;
			if (bNegativeNumber)
			{
				inputNumber = - inputNumber;
			}
			while (inputNumber > 0)
			{
				byte bUnit = (byte) (inputNumber - (10*(inputNumber/10)));
				inputNumber = inputNumber/10;
				bArrNumber[bLen++] = bUnit;
			}
			System.String strResult = "";
			for (int i = 0; i < strUnits.Length && i*3 < bLen; i++)
			{
				// bMax is true when a higher group exists, forcing "không trăm" inside a number so
				// that 1005 does not read as "một nghìn năm".
				System.String tmp = toWords(bArrNumber[i*3], bArrNumber[i*3 + 1], bArrNumber[i*3 + 2], (i*3 + 2 < bLen));
				if (tmp.Length > 0)
				{
					if (strResult.Length > 0)
						strResult = tmp + " " + strUnits[i] + " " + strResult;
					else
						strResult = tmp + " " + strUnits[i];
				}
			}
			if (strResult.Length == 0)
				strResult = "không ";
			if (bNegativeNumber)
				strResult = "âm " + strResult;
			return strResult;
		}
		/// <summary>
		/// Reads one group of three digits. A tens digit of 1 uses "mười" forms (15 gives "mười
		/// lăm"), and with higher tens a unit of 1 becomes "mốt", 4 "tư" and 5 "lăm" (24 gives "hai
		/// mươi tư"). A unit after hundreds with no tens takes "linh" (105 gives "một trăm linh
		/// năm").
		/// </summary>
		private static System.String toWords(byte bUnit, byte bTen, byte bHundred, bool bMax)
		{
			if (bUnit == 0 && bTen == 0 && bHundred == 0)
				return "";
			System.String[] strUnits = new System.String[]{"", "một", "hai", "ba", "tư", "lăm", "sáu", "bảy", "tám", "chín"};
			System.String[] strUnitsSpecial = new System.String[]{"", "mười một", "mười hai", "mười ba", "mười bốn", "mười lăm", "mười sáu", "mười bảy", "mười tám", "mười chín"};
			System.String[] strUnitsPref = new System.String[]{"", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín"};
			System.String[] strUnitsPrefSpecial = new System.String[]{"", "mười một", "hai mươi mốt", "ba mươi mốt", "bốn mươi mốt", "năm mươi mốt", "sáu mươi mốt", "bảy mươi mốt", "tám mươi mốt", "chín mươi mốt"};
			System.String[] strTensPref = new System.String[]{"", "mười", "hai mươi", "ba mươi", "bốn mươi", "năm mươi", "sáu mươi", "bảy mươi", "tám mươi", "chín mươi"};
			System.String[] strHundreds = new System.String[]{"không trăm", "một trăm", "hai trăm", "ba trăm", "bốn trăm", "năm trăm", "sáu trăm", "bảy trăm", "tám trăm", "chín trăm"};
			System.String str = "";
			if (bMax || bHundred > 0)
			{
				str = strHundreds[bHundred];
			}
			if (bTen > 0)
			{
				if (str.Length > 0)
					str = str + " ";
				if (bUnit > 0)
				{
					if (bTen == 1) str = str + strUnitsSpecial[bUnit];
					else
					{
						if (bUnit == 1) str = str + strUnitsPrefSpecial[bTen];
						else str = str + strTensPref[bTen] + " " + strUnits[bUnit];
					}
				}
				else
				{
					str = str + strTensPref[bTen];
				}
			}
			else
			{
				if (bUnit > 0)
				{
					if (str.Length > 0)
					{
						str = str + " linh " + strUnitsPref[bUnit];
					}
					else
					{
						str = strUnitsPref[bUnit];
					}
				}
			}
			return str;
		}
		#endregion
	}
	
	public class WindowVoicePlayer
	{
		#region Methods
		[DllImport("winmm.dll", EntryPoint="PlaySound")]
		private static extern bool PlaySound(System.String szSound, System.IntPtr hMod, PlaySoundFlags flags);
		/// <summary>
		/// SND_SYNC blocks the caller until the sound has finished.
		/// </summary>
		public static void Play(System.String fileName)
		{
			PlaySoundFlags flags = PlaySoundFlags.SND_SYNC;
			
			PlaySound(fileName, System.IntPtr.Zero, flags);
		}
		#endregion
	}
	#region PlaySoundFlags
	/// <summary>
	/// Values passed as the flags argument of both PlaySound imports.
	/// </summary>
	[Flags()]
	public enum PlaySoundFlags
	{
		SND_SYNC = 0x0000,  // play synchronously (default) 
		SND_ASYNC = 0x0001,  // play asynchronously 
		SND_NODEFAULT = 0x0002,  // silence (!default) if sound not found 
		SND_LOOP = 0x0008,  // loop the sound until next sndPlaySound 
		SND_NOSTOP = 0x0010,  // don't stop any currently playing sound 
		SND_NOWAIT = 0x00002000, // don't wait if the driver is busy
        
		SND_FILENAME = 0x00020000, // name is file name 
		SND_RESOURCE = 0x00040004,  // name is resource name or atom 
	}
	#endregion
	
	public class WinCEVoicePlayer
	{
		#region Methods
		[DllImport("coredll.dll", EntryPoint="PlaySound")]
		private static extern bool PlaySound(System.String szSound, System.IntPtr hMod, PlaySoundFlags flags);
		/// <summary>
		/// Same synchronous call as the desktop player, bound to coredll.dll on handheld Windows.
		/// </summary>
		public static void Play(System.String fileName)
		{
			PlaySoundFlags flags = PlaySoundFlags.SND_SYNC;
			
			PlaySound(fileName, System.IntPtr.Zero, flags);
		}
		#endregion
	}
	
	public class SecureData
	{
		/// <summary>
		/// Each UTF-16 char keeps only its low 8 bits, one byte per character. TripleDES accepts
		/// only 16- or 24-byte keys and an 8-byte IV, so the strings must have those lengths.
		/// </summary>
		public static System.Byte[] toBytes(String input)
		{
			char[] cs = input.ToCharArray();
			
			byte[] rtn = new Byte[cs.Length];
			for (int i = 0; i < cs.Length; i++)
			{
				rtn[i] = (byte) cs[i];
			}
			
			return rtn;
		}
		public static System.String TDES_KEY = "TDES_KEY_PLACEHOLDER_024";
		public static System.String TDES_IV = "TDES_IV_";
	}
}
