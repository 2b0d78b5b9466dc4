/*
 * Contract for a control that reports whether it is pressed, changed, just pressed or just
 * released, and can clear that state.
 */
namespace InControl
{
	// @cond nodoc
	public interface IInputControl
	{
		bool HasChanged { get; }
		bool IsPressed { get; }
		bool WasPressed { get; }
		bool WasReleased { get; }

		void ClearInputState();
	}
	// @endcond
}
