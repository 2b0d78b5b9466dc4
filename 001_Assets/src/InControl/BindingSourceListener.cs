/*
 * Contract for a listener that can be reset and that produces a BindingSource from a device using
 * the given listen options.
 */
namespace InControl
{
    // @cond nodoc
	public interface BindingSourceListener
	{
		void Reset();

		BindingSource Listen( BindingListenOptions listenOptions, InputDevice device );
	}
	// @endcond
}
