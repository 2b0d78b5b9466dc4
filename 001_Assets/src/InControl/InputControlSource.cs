/*
 * Contract for a source that reads a float value and a boolean state from an input device.
 */
namespace InControl
{
    // @cond nodoc
	public interface InputControlSource
	{
		float GetValue( InputDevice inputDevice );

		bool GetState( InputDevice inputDevice );
	}
	// @endcond
}
