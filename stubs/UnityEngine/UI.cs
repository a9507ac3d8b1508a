// Stand-in for Unity's UI (UnityEngine.UI): components that keep their state (text, sprite,
// colour, toggle, dropdown, input and slider values) and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// Unity fades the CanvasRenderer's alpha over the duration and leaves color alone, but
        /// this stub writes the alpha into color at once, so color.a reads back the faded value.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
        /// <summary>
        /// This sets color at once and ignores useAlpha, where Unity tweens the CanvasRenderer
        /// colour instead.
        /// </summary>
        public void CrossFadeColor(Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; }
        public void SetAllDirty() { }
    }
    public class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        /// <summary>
        /// Unity keeps overrideSprite apart from sprite and shows it while it is set, but here both
        /// names share one value, so setting overrideSprite replaces sprite.
        /// </summary>
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public float fillAmount { get; set; } = 1f;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public bool preserveAspect { get; set; }
        /// <summary>
        /// This does nothing, while Unity resizes the RectTransform to the sprite's native size.
        /// </summary>
        public void SetNativeSize() { }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; }
    }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
        public int resizeTextMinSize { get; set; } = 10;
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public bool supportRichText { get; set; } = true;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// Unity measures with the font, but this is an estimate of half the font size per
        /// character, so "abc" at size 14 gives 21.
        /// </summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
        /// <summary>
        /// This allows 1.2 times the font size per line, counting each '\n', so two lines at size
        /// 14 give 33.6.
        /// </summary>
        public float preferredHeight { get { return fontSize * 1.2f * (1 + text.Count(c => c == '\n')); } }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white,
                                        selectedColor = Color.white, disabledColor = Color.grey, colorMultiplier = 1, fadeDuration = 0.1f };
            }
        }
    }
    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
    }
    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Transition transition { get; set; } = Transition.ColorTint;
        public Graphic targetGraphic { get; set; }
        public Navigation navigation { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        /// <summary>
        /// Only the flag is read, while Unity also returns false under a CanvasGroup that is not
        /// interactable.
        /// </summary>
        public bool IsInteractable() { return interactable; }
        public void Select() { }
    }
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Any pointer button clicks here, while Unity's Button reacts only to the left one.
        /// </summary>
        public void OnPointerClick(PointerEventData e) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;
        ToggleGroup groupValue;
        public Graphic graphic { get; set; }
        public ToggleGroup group
        {
            get { return groupValue; }
            // Unity takes a toggle out of its old group when the group changes, but here the old
            // group still lists it, and setting a group again adds it again.
            set { groupValue = value; value?.toggles.Add(this); }
        }
        public bool isOn
        {
            get { return on; }
            set
            {
                // Unity keeps a grouped toggle on when it is the only one on and the group
                // disallows switch-off, but this setter lets code turn it off, and only clicks
                // check allowSwitchOff.
                if (on == value) return;
                on = value;
                if (value && groupValue != null)
                    foreach (Toggle t in groupValue.toggles.Where(t => t != this && t.on).ToArray()) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        public void OnPointerClick(PointerEventData e)
        {
            if (!isActiveAndEnabled || !interactable) return;
            if (on && groupValue != null && !groupValue.allowSwitchOff) return;
            isOn = !isOn;
        }
    }
    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.isOn); }
        public void SetAllTogglesOff() { foreach (Toggle t in toggles) t.isOn = false; }
        public void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
    }
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public RectTransform template { get; set; }
        int current;
        public int value
        {
            get { return current; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (v == current) return;
                current = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// Unlike Unity, this does no clamping, so an index past the options leaves the caption
        /// empty.
        /// </summary>
        public void SetValueWithoutNotify(int v) { current = v; RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }
        public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { options.AddRange(o.Select(s => new OptionData(null, s))); RefreshShownValue(); }
        public void RefreshShownValue()
        {
            // Unity also shows the option's sprite in captionImage, but this writes only
            // captionText.
            if (captionText != null) captionText.text = current < options.Count ? options[current].text : "";
        }
        public void Show() { }
        public void Hide() { }
    }
    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        string content = "";
        public string text
        {
            get { return content; }
            set
            {
                string v = value ?? "";
                // Only characterLimit is applied here, and contentType and lineType do not filter
                // the text as they do in Unity.
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == content) return;
                content = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public LineType lineType { get; set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public bool isFocused { get { return false; } }
        public bool readOnly { get; set; }
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
        /// <summary>What a user's typing does: the text changes, then editing ends.</summary>
        public void Type(string value) { text = value; onEndEdit.Invoke(content); }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public Direction direction { get; set; }
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        float current;
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue { get { return maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue); } set { this.value = minValue + (maxValue - minValue) * value; } }
    }
    public class Scrollbar : Selectable
    {
        public float value { get; set; }
        public float size { get; set; }
    }
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float verticalNormalizedPosition { get; set; } = 1f;
        public float horizontalNormalizedPosition { get; set; }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
        public Vector2 velocity { get; set; }
        public void StopMovement() { velocity = Vector2.zero; }
    }
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
    public class GraphicRaycaster : UIBehaviour { }
    public class LayoutElement : UIBehaviour
    {
        public float minHeight { get; set; } = -1;
        public float minWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
        public float flexibleHeight { get; set; } = -1;
        public float flexibleWidth { get; set; } = -1;
        public bool ignoreLayout { get; set; }
    }
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
    }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; }
        public bool childControlHeight { get; set; }
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public int constraintCount { get; set; }
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }
    public class AspectRatioFitter : UIBehaviour { public float aspectRatio { get; set; } = 1f; }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
    public class RectMask2D : UIBehaviour { }
    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }
    public class Outline : Shadow { }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both methods are empty, while Unity recalculates layout sizes and positions here.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform t) { }
        public static void MarkLayoutForRebuild(RectTransform t) { }
    }
}
