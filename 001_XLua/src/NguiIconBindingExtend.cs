/*
 * Loads a texture from Resources by formatting a bound string into a path and shows it on the
 * UITexture of the same GameObject. Bind finds the string property at Path and subscribes
 * OnChange, and Unbind detaches it. The displayed size comes from IconSizeDataManager by texture
 * name, or else from the texture's own pixel size, and is multiplied by scale.
 */
using System.Diagnostics;
using MyDebug;
using UnityEngine;

public class NguiIconBindingExtend : NguiBinding
{
    private EZData.Property<string> _texture;
    private UITexture _uiTexture;
    private float width;
    private float height;

    public string format = "{0}";
    public float scale = 1F;

    public override void Awake()
    {
        base.Awake();
        _uiTexture = base.gameObject.GetComponent<UITexture>();
    }

    protected override void Unbind()
    {
        base.Unbind();
        if (_texture != null)
        {
            _texture.OnChange -= OnChange;
            _texture = null;
        }
    }

    protected override void Bind()
    {
        base.Bind();
        var context = GetContext(Path);
        // Without a context _texture stays null, so OnChange leaves the texture unchanged.
        if (context == null)
        {
            MyDebug.Debug.LogWarning("NguiTexture.UpdateBinding - context is null");
            return;
        }
        _texture = context.FindProperty<string>(Path, this);
        if (_texture != null)
        {
            _texture.OnChange += OnChange;
        }
    }

    protected override void OnChange()
    {
        base.OnChange();
        if (_uiTexture != null && _texture != null)
        {
            _uiTexture.mainTexture = GetTexture(_texture.GetValue());
            if (_uiTexture.mainTexture != null)
            {
                var size = IconSizeDataManager.inst.GetIconSize(_uiTexture.mainTexture.name);
                // A zero size falls back to the pixel-perfect size, which is then scaled.
                if (size == Vector2.zero)
                {
                    _uiTexture.MakePixelPerfect();
                    _uiTexture.width = Mathf.RoundToInt(_uiTexture.width * scale);
                    _uiTexture.height = Mathf.RoundToInt(_uiTexture.height * scale);
                }
                else
                {
                    width = size.x;
                    height = size.y;

                    // With size 128x64 and scale 0.5 the texture becomes 64x32.
                    _uiTexture.width = Mathf.RoundToInt(width * scale);
                    _uiTexture.height = Mathf.RoundToInt(height * scale);
                }
            }
        }                    
    }

    protected Texture GetTexture(string value) {
        var sourceUrl = string.Format(format, value);
        // Resources.Load returns null for a missing path, and then no size is applied.
        return Resources.Load<Texture>(sourceUrl);
    }
}
