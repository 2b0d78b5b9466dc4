using System.Collections.Generic;


namespace InControl
{
	/// <summary>
	/// Keeps a fixed set of eight devices and attaches or detaches each with InputManager as its
	/// connection changes.
	/// </summary>
	public class XboxOneInputDeviceManager : InputDeviceManager
	{
		const int maxDevices = 8;
		bool[] deviceConnected = new bool[maxDevices];


		public XboxOneInputDeviceManager()
		{
			// Device indices start at 1, so slot i in the list holds device i + 1.
			for (uint i = 1; i <= maxDevices; i++)
			{
				devices.Add( new XboxOneInputDevice( i ) );
			}
			// Runs one pass at once so pads already connected are attached when the manager is
			// created.
			Update( 0, 0.0f );
		}


		public override void Update (ulong updateTick, float deltaTime)
		{
			for (int i = 0; i < maxDevices; i++)
			{
				var device = devices[i] as XboxOneInputDevice;
				// Acts only on a change, so each connect or disconnect attaches or detaches a
				// device exactly once.
				if (device.IsConnected != deviceConnected[i])
				{
					if (device.IsConnected)
					{
						InputManager.AttachDevice( device );
					}
					else
					{
						InputManager.DetachDevice( device );
					}
					deviceConnected[i] = device.IsConnected;
				}
			}
		}


		public override void Destroy()
		{
		}


		public static bool CheckPlatformSupport( ICollection<string> errors )
		{
			// Reports no errors on other platforms, so Enable logs nothing and just returns false.
			if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.XboxOne)
			{
				return false;
			}
			return true;
		}


		internal static bool Enable()
		{
			var errors = new List<string>();
			if (!CheckPlatformSupport( errors ))
			{
				foreach (var error in errors)
				{
					Logger.LogError( error );
				}
				return false;
			}
			else
			{
				InputManager.AddDeviceManager<XboxOneInputDeviceManager>();
				return true;
			}
		}
	}
}
