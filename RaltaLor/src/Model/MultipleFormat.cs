/*
 * Pairs a type name and required flag with four image-format switches, all off at construction;
 * ConstructImageFormatInt packs the switches into a bit mask with the 1, 2, 4 and 8 constants and
 * logs the value.
 */
using NLog;

namespace RaltaLor.Model
{
	public class MultipleFormat
	{
		public const int ImageBitFlagBitmap = 1;
		public const int ImageBitFlagJpeg = 2;
		public const int ImageBitFlagPng = 4;
		public const int ImageBitFlagTiff = 8;

		public MultipleFormat(string type, bool isRequired)
		{
			Type = type;
			IsRequired = isRequired;
			Bmp = false;
			Jpeg = false;
			Png = false;
			Tiff = false;
		}

		public string Type
		{
			get;
			set;
		}

		public bool IsRequired
		{
			get;
			set;
		}

		public bool Bmp
		{
			get;
			set;
		}

		public bool Jpeg
		{
			get;
			set;
		}

		public bool Png
		{
			get;
			set;
		}

		public bool Tiff
		{
			get;
			set;
		}

		/// <summary>
		/// Convert structure to uint i.e Integer
		/// </summary>
		/// <returns></returns>
		public uint ConstructImageFormatInt()
		{
			// Flags are OR-ed independently, so Jpeg and Tiff alone give 2 | 8 = 10, and none
			// gives 0.
			uint result = 0;
			if (Bmp)
			{
				result |= ImageBitFlagBitmap;
			}
			if (Jpeg)
			{
				result |= ImageBitFlagJpeg;
			}
			if (Png)
			{
				result |= ImageBitFlagPng;
			}
			if (Tiff)
			{
				result |= ImageBitFlagTiff;
			}
			nlog.Info("ImageFormat integer " + result);

			return result;
		}

		static Logger nlog = LogManager.GetCurrentClassLogger();
	}
}
