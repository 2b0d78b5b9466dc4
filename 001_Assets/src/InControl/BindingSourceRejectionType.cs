/*
 * Reasons a binding may be rejected: none, or a duplicate on the action or on the action set.
 */
namespace InControl {
    // @cond nodoc
	public enum BindingSourceRejectionType
	{
		None,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet
	}
	// @endcond
}
