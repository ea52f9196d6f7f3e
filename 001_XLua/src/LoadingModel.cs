/// <summary>
/// Data of the loading view: the bar's progress (0 to 1), its text and the build version.
/// </summary>
public class LoadingModel : EZData.Context
{
	EZData.Property<float> _privateLoadingProgressProperty = new EZData.Property<float>();

	public EZData.Property<float> LoadingProgressProperty { get { return _privateLoadingProgressProperty; } }
	public float LoadingProgress { get { return LoadingProgressProperty.GetValue(); } set { LoadingProgressProperty.SetValue(value); } }

	EZData.Property<string> _privateLoadingTextProperty = new EZData.Property<string>();

	public EZData.Property<string> LoadingTextProperty { get { return _privateLoadingTextProperty; } }
	public string LoadingText { get { return LoadingTextProperty.GetValue(); } set { LoadingTextProperty.SetValue(value); } }

	EZData.Property<string> _privateVersionProperty = new EZData.Property<string>();

	public EZData.Property<string> VersionProperty { get { return _privateVersionProperty; } }
	public string Version { get { return VersionProperty.GetValue(); } set { VersionProperty.SetValue(value); } }

	/// <summary>
	/// Shows the build's version and the given text; the progress is left as it is.
	/// </summary>
	public void SetLoading(GameConfig config, string text)
	{
		Version = config.CurrentConfig.version;
		LoadingText = text;
	}
}
