using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
    public class GamePad
    {
	
		/// <summary>
        /// Obtains the current state of the game pad that is connected to the specified player.
        /// </summary>
        /// <param name="playerIndex">The index of the player (one of four) to obtain the state of its connected game pad.</param>
		public static GamePadState GetState(PlayerIndex playerIndex)
		{
            // The native call writes into unmanaged memory, so a raw buffer of the struct's
            // marshalled size is allocated, copied back into a managed struct, then freed before
            // returning.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GamePadState.RawState)));
            uint result = Imports.XInputGamePadGetState((uint)playerIndex, ptr);
            GamePadState.RawState raw = (GamePadState.RawState)Marshal.PtrToStructure(ptr, typeof(GamePadState.RawState));
            Marshal.FreeHGlobal(ptr);
            // A result of zero means the pad answered; any other code yields a state marked as not
            // connected.
            return new GamePadState(result == 0, raw);
		}

		/// <summary>
        /// Sends the specified power setting to the mortor of the specified game pad.
        /// </summary>
        /// <param name="playerIndex">The index of the player (one of four) to set the vibration.</param>
        /// <param name="leftMotor">The desired speed (from 0.0f to 1.0f) of the left, low-frequency, large motor.</param>
        /// <param name="rightMotor">The desired speed (from 0.0f to 1.0f) of the right, high-frequency, small motor.</param>
        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            // The return code is ignored, so vibrating a pad that is not connected fails silently.
            Imports.XInputGamePadSetState((uint)playerIndex, leftMotor, rightMotor);
        }
	}
}
