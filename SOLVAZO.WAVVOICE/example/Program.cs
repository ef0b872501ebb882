using System;
using SOLVAZO.WAVVOICE;

namespace SOLVAZO.WAVVOICE.example
{
	/// <summary>
	/// Arguments: key, data folder, text. Prints the words the text is read as, writes the speech
	/// to speech.wav in the current folder and plays the text.
	/// </summary>
	public class Program
	{
		public static void Main(System.String[] args)
		{
			VoiceEngine engine = new VoiceEngine(args[0], args[1]);
			Console.WriteLine("Words: " + engine.processWords(args[2]));
			System.String fileName = "speech.wav";
			if (engine.saveToFile(args[2], fileName))
			{
				Console.WriteLine("Written: " + fileName);
			}
			engine.speak(args[2]);
		}
	}
}
