/// <summary>
/// Lists a linear curve plus in, out and in-out variants for each of seven curve families.
/// </summary>
public enum EasingType {
	EaseLinear,
	EaseInQuad, EaseOutQuad, EaseInOutQuad,
	EaseInSine, EaseOutSine, EaseInOutSine,
	EaseInExpo, EaseOutExpo, EaseInOutExpo,
	EaseInCirc, EaseOutCirc, EaseInOutCirc,
	EaseInCubic, EaseOutCubic, EaseInOutCubic,
	EaseInQuart, EaseOutQuart, EaseInOutQuart,
	EaseInQuint, EaseOutQuint, EaseInOutQuint
};
