/*
 * Checks that the Xbox One pad manager puts an XboxOneInputDevice in InputManager.ActiveDevice
 * only while slot 3 reports connected across updates. It also checks that GamePad reads and
 * vibrates only a slot of Imports.Pads that holds a Pad.
 */
using System.Collections.Generic;
using InControl;
using Xunit;
using XInputDotNetPure;

public class InputTests
{
    [Fact]
    public void XboxOnePadsAttachWhenTheyConnectAndDetachWhenTheyGo()
    {
        XboxOneInputDeviceManager manager = new XboxOneInputDeviceManager();
        Assert.IsNotType<XboxOneInputDevice>(InputManager.ActiveDevice);

        XboxOneInputDevice.SetConnected(3, true);
        // The pad is asserted active only after two updates with rising first arguments, not after
        // the first.
        manager.Update(1, 0.0f);
        manager.Update(2, 0.0f);
        Assert.True(Assert.IsType<XboxOneInputDevice>(InputManager.ActiveDevice).IsConnected);

        // attached once, so one detach leaves no pad
        XboxOneInputDevice.SetConnected(3, false);
        manager.Update(3, 0.0f);
        Assert.IsNotType<XboxOneInputDevice>(InputManager.ActiveDevice);

        // An empty list passed to the platform check gives false.
        Assert.False(XboxOneInputDeviceManager.CheckPlatformSupport(new List<string>()));
    }

    [Fact]
    public void GamePadReadsAndVibratesOnlyAConnectedPad()
    {
        // Slot One holds no Pad, so its state reads as not connected and vibrating it must not
        // throw.
        Assert.False(GamePad.GetState(PlayerIndex.One).IsConnected);
        GamePad.SetVibration(PlayerIndex.One, 1.0f, 1.0f);

        Pad pad = new Pad { State = new GamePadState.RawState { dwPacketNumber = 42 } };
        Imports.Pads[(int)PlayerIndex.Two] = pad;
        try
        {
            GamePadState state = GamePad.GetState(PlayerIndex.Two);
            Assert.True(state.IsConnected);
            // The raw dwPacketNumber of 42 comes out as PacketNumber.
            Assert.Equal(42u, state.PacketNumber);
            GamePad.SetVibration(PlayerIndex.Two, 0.75f, 0.25f);
            Assert.Equal(0.75f, pad.LeftMotor);
            Assert.Equal(0.25f, pad.RightMotor);
        }
        finally
        {
            // Imports.Pads is static and shared, so the slot is cleared even on failure to keep a
            // connected pad out of other tests.
            Imports.Pads[(int)PlayerIndex.Two] = null;
        }
    }
}
