/*
 * Checks VoiceEngine's reading of text into words, NumberToWords, and the audio paths with no
 * voice data loaded. With no clips, every synthesized file is a bare WAV header. saveToFile and
 * speak can therefore be checked by size and header fields alone.
 */
using System;
using System.IO;
using SOLVAZO.WAVVOICE;
using Xunit;

namespace Tests
{
	public class VoiceEngineTest
	{
		/// <summary>
		/// Built with a key that is not the licence key, so the voice tables stay empty.
		/// </summary>
		private VoiceEngine engine = new VoiceEngine("not-the-licence-key", "no-voice-data");

		[Fact]
		public void ProcessWordsReadsEachKindOfToken()
		{
			// The expected strings keep the engine's exact spacing: each word ends with a space
			// and some groups add a second one. A ten-digit run is read digit by digit, while an
			// eleven-digit run is left as digits. Dates, times, fractions, units and mixed letters
			// and digits each have their own reading, and case and punctuation are dropped.
			Assert.Equal("không chín một hai ba bốn năm sáu bảy tám ", engine.processWords("0912345678"));
			Assert.Equal("một nghìn không trăm linh năm  ", engine.processWords("1005"));
			Assert.Equal("một phẩy không lăm ", engine.processWords("1.05"));
			Assert.Equal("ba  trên bốn  ", engine.processWords("3/4"));
			Assert.Equal("năm  tháng ba  năm hai nghìn không trăm hai mươi mốt  ", engine.processWords("05/03/2021"));
			Assert.Equal("tám  giờ ba mươi  phút ", engine.processWords("08:30"));
			Assert.Equal("tám  giờ ba mươi  phút mười lăm  giây ", engine.processWords("08:30:15"));
			Assert.Equal("năm  kg. ", engine.processWords("5kg"));
			Assert.Equal("a một hai b ", engine.processWords("a12b"));
			Assert.Equal("1 2 3 4 5 6 7 8 9 0 1 ", engine.processWords("12345678901"));
			Assert.Equal("xin chào bạn ", engine.processWords("Xin  chào, (bạn)!"));
		}

		[Fact]
		public void NumberToWordsReadsWholeNumbersAndDecimals()
		{
			// Negative values and decimals add their own words before and between the parts, as
			// the expected strings show. The exact-million case is expected with no trailing
			// space.
			Assert.Equal("không ", NumberToWords.toWords(0L));
			Assert.Equal("âm hai mươi tư ", NumberToWords.toWords(-24L));
			Assert.Equal("một nghìn không trăm linh năm ", NumberToWords.toWords(1005L));
			Assert.Equal("một triệu", NumberToWords.toWords(1000000L));
			Assert.Equal("hai phẩy năm ", NumberToWords.toWords(2.5));
			Assert.Equal("âm một phẩy năm ", NumberToWords.toWords(-1.5));
			Assert.Equal("không phẩy năm ", NumberToWords.toWords(0.5));
		}

		[Fact]
		public void WithoutTheKeyNoClipIsFoundAndTheFileHoldsOnlyTheHeader()
		{
			Assert.Empty(engine.toVoice("xin chào"));
			// Text with no clips found gives an empty result, but empty text gives null.
			Assert.Null(engine.toVoice(""));
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");

			Assert.True(engine.saveToFile("xin chào", file));

			byte[] wav = File.ReadAllBytes(file);
			File.Delete(file);
			// 44 bytes is the RIFF/WAVE header alone. The RIFF size of 36 is the file length less
			// 8, followed by one channel, 11025 samples a second, 8 bits a sample and a data
			// length of 0.
			Assert.Equal(44, wav.Length);
			Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
			Assert.Equal(36, BitConverter.ToInt32(wav, 4));
			Assert.Equal("WAVEfmt ", System.Text.Encoding.ASCII.GetString(wav, 8, 8));
			Assert.Equal(1, BitConverter.ToInt16(wav, 22));
			Assert.Equal(11025, BitConverter.ToInt32(wav, 24));
			Assert.Equal(8, BitConverter.ToInt16(wav, 34));
			Assert.Equal("data", System.Text.Encoding.ASCII.GetString(wav, 36, 4));
			Assert.Equal(0, BitConverter.ToInt32(wav, 40));
		}

		[Fact]
		public void SpeakWritesItsFileAndPlaysItThroughPlaySound()
		{
			// Old files are deleted first, and File.Delete does not throw when a file is absent,
			// so the size checks see only what this run wrote.
			File.Delete("c:\\message.wav");
			File.Delete("message.wav");

			engine.speak("xin chào");
			engine.speakInWinCE("xin chào");

			// speak is expected to write c:\message.wav and speakInWinCE to write message.wav in
			// the current folder, each a header-only file.
			Assert.Equal(44, new FileInfo("c:\\message.wav").Length);
			Assert.Equal(44, new FileInfo("message.wav").Length);
		}
	}
}
