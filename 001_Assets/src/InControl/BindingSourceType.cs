/*
 * Kinds of binding source: device, key, mouse or unknown device, plus None.
 */
namespace InControl
{
    // @cond nodoc
	public enum BindingSourceType
	{
		None,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource,
		UnknownDeviceBindingSource
	}
	// @endcond
}
