using UnityEngine;


namespace InControl
{
   /// <summary>
   /// Reads one control of a device both as an analog value and as a pressed state.
   /// </summary>
   public interface InputControlSource
   {
      float GetValue( InputDevice inputDevice );
      bool GetState( InputDevice inputDevice );
   }

   /// <summary>
   /// Names the span of values a control reports.
   /// </summary>
   public enum InputRangeType
   {
      None,
      MinusOneToOne,
      ZeroToOne,
      ZeroToMinusOne,
      ZeroToNegativeInfinity,
      ZeroToPositiveInfinity,
      Everything
   }

   public enum TouchUnitType
   {
      Percent,
      Pixels
   }

   public enum TouchSpriteShape
   {
      Oval,
      Rectangle
   }

   /// <summary>
   /// Ordered by column, left then center then right, each top to bottom; reordering changes the
   /// int values.
   /// </summary>
   public enum TouchControlAnchor
   {
      TopLeft,
      CenterLeft,
      BottomLeft,
      TopCenter,
      Center,
      BottomCenter,
      TopRight,
      CenterRight,
      BottomRight
   }

	/// <summary>
	/// Pairs a log line with its severity.
	/// </summary>
	public struct LogMessage
	{
		public string text;
		public LogMessageType type;
	}

	public enum LogMessageType {
		Info,
		Warning,
		Error
	}
}

namespace XInputDotNetPure
{
    /// <summary>
    /// Button state enum.
    /// </summary>
    public enum ButtonState { Pressed, Released };

    /// <summary>
    /// Represents each player index.
    /// </summary>
    public enum PlayerIndex
    {
        /// <summary>
        /// Represents first player.
        /// </summary>
        One = 0,

        /// <summary>
        /// Represents second player.
        /// </summary>
        Two = 1,

        /// <summary>
        /// Represents third player.
        /// </summary>
        Three = 2,

        /// <summary>
        /// Represents fourth player.
        /// </summary>
        Four = 3
    }
}

namespace I2.Loc
{
	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, Sprite, Material, Object }

	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }

	[System.Flags]
	public enum TranslationFlag : byte
	{
		/// <summary>
		/// Flag bits, so values combine with bitwise OR.
		/// </summary>
		AutoTranslated_Normal = 0x01,
		AutoTranslated_Touch = 0x02,
		/// <summary>
		/// 0xFF sets every bit of the byte, so it includes Normal and Touch.
		/// </summary>
		AutoTranslated_All = 0xFF
	}

	
}

namespace FakeXInput
{
   // Summary:
   //     Button state enum.
   public enum ButtonState
   {
      // Summary:
      //     Represents released state.
      Released = 0,
      //
      // Summary:
      //     Represents pressed state.
      Pressed = 1,
   }

   // Summary:
   //     Represents each player index.
   public enum PlayerIndex
   {
      // Summary:
      //     No pad: a keyboard config.
      Undefined = -1,
      //
      // Summary:
      //     Represents first player.
      One = 0,
      //
      // Summary:
      //     Represents second player.
      Two = 1,
      //
      // Summary:
      //     Represents third player.
      Three = 2,
      //
      // Summary:
      //     Represents fourth player.
      Four = 3,
   }
}
