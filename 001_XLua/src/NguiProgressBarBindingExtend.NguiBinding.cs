/// <summary>
/// Binds a number to the UIProgressExtend on the same object as its float value; when that
/// component is absent, reads give 0 and writes are ignored.
/// </summary>
public class NguiProgressBarBindingExtend : NguiPollingCustomBoundsNumericBinding {
	private UIProgressExtend _UiProgressReceiver;

	public override void Awake() {
		base.Awake();
		_UiProgressReceiver = gameObject.GetComponent<UIProgressExtend>();
	}

	protected override double GetValue() {
		return _UiProgressReceiver != null ? _UiProgressReceiver.value : 0;
	}

	protected override void SetValue(double val) {
		if (_UiProgressReceiver != null) {
			_UiProgressReceiver.value = (float)val;
		}
	}
}
