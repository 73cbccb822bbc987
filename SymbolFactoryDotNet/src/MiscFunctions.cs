/*
 * Static helpers that convert between combo-box positions and stored values for rotation and blink
 * speed, falling back to a default for anything unrecognised.
 */
namespace SymbolFactoryDotNet
{
	internal class MiscFunctions
	{
		public MiscFunctions()
		{
		}
		#region rotation
		/// <summary>
		/// Only 0, 90, 180 and 270 map to positions 0 to 3. Any other angle, such as 45 or 360,
		/// gives 0.
		/// </summary>
		public static int GetRotationIndex(int RotationValue)
		{
			if(RotationValue==0)
				return 0;
			else if(RotationValue==90)
				return 1;
			else if(RotationValue==180)
				return 2;
			else if(RotationValue==270)
				return 3;
			else
				return 0;
		}
		public static short GetRotationValue(int index)
		{
			if(index==0)
				return 0;
			else if(index==1)
				return 90;
			else if(index==2)
				return 180;
			else if(index==3)
				return 270;
			else
				return 0;
		}
		#endregion
		#region blink
		/// <summary>
		/// An unknown index falls back to Medium, not to Fast.
		/// </summary>
		public static short GetBlinkValue(int index)
		{
			if(index==0)
				return (short)BlinkSpeedOptions.Fast;
			else if(index==1)
				return (short)BlinkSpeedOptions.Medium;
			else if(index==2)
				return (short)BlinkSpeedOptions.Slow;
			else
				return (short)BlinkSpeedOptions.Medium;
		}

		/// <summary>
		/// The reverse of GetBlinkValue, by range: 600 or less gives 0, 1800 or more gives 2, and
		/// anything between gives 1.
		/// </summary>
		public static int GetBlinkIndex(short blinkValue)
		{
			// Checked from Slow downward. A value above Fast but below Medium fails every test and
			// reaches the final else, giving 1.
			if(blinkValue >= (short)BlinkSpeedOptions.Slow)
				return 2;
			else if(blinkValue < (short)BlinkSpeedOptions.Slow && blinkValue >= (short)BlinkSpeedOptions.Medium)
				return 1;
			else if(blinkValue <= (short)BlinkSpeedOptions.Fast)
				return 0;
			else
				return 1;
		}
		#endregion
	}
}
