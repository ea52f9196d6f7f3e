/*
 * Binds a UITexture's main texture to a string property at Path. Each change loads the Resources
 * asset named by applying format to the value. When makePixelPerfect is set, the texture is then
 * resized to its native size times scale.
 */
using EZData;

using Debug = MyDebug.Debug;

public class NguiTextureBindingExtend : NguiBinding {
	public string format = "{0}";

	private EZData.Property<string> _texture;
	private UITexture _uiTexture;
	public bool makePixelPerfect = true;
	public float scale = 1.0f;

	public override void Awake() {
		base.Awake();
		_uiTexture = gameObject.GetComponent<UITexture>();
	}

	protected override void Unbind() {
		base.Unbind();

		if (_texture != null) {
			_texture.OnChange -= OnChange;
			_texture = null;
		}
	}

	protected override void Bind() {
		base.Bind();

		var context = GetContext(Path);
		if (context == null) {
			Debug.LogWarning("NguiTexture.UpdateBinding - context is null");
			return;
		}

		_texture = context.FindProperty<string>(Path, this);

		if (_texture != null) {
			_texture.OnChange += OnChange;
		}
	}

	protected override void OnChange() {
		base.OnChange();

		if (_uiTexture != null && _texture != null) {
			_uiTexture.mainTexture = GetTexture(_texture.GetValue());
			if (makePixelPerfect) {
				_uiTexture.MakePixelPerfect();
				_uiTexture.width = UnityEngine.Mathf.RoundToInt(_uiTexture.width * scale);
				_uiTexture.height = UnityEngine.Mathf.RoundToInt(_uiTexture.height * scale);
			}
		}
	}

	protected UnityEngine.Texture GetTexture(string value) {
		if (string.IsNullOrEmpty(value)) {
			// A null or empty value clears the texture. A path that doesn't load as a Texture2D
			// also clears it, because the as cast yields null.
			return null;
		}

		return UnityEngine.Resources.Load(string.Format(format, value)) as UnityEngine.Texture2D;
	}
}
