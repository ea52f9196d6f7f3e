/*
 * Checks the NGUI data bindings against small EZData view models built in code. Widget makes a
 * child GameObject carrying a component, and Bind adds a binding with its Path. Setting a context
 * on an NguiRootContext connects each binding to the model property its path names, and one frame
 * shows the initial values. Further tests cover switching contexts, empty sprite names, a list
 * binding that instantiates a template per row, and the recycled item views of ListItemContent
 * while scrolling.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;
using Xunit;

public class BindingTests : GameTest
{
    /// <summary>
    /// A binding finds each Property field through a path equal to the field name without the
    /// Property suffix, such as Seconds for SecondsProperty.
    /// </summary>
    class ViewModel : Context
    {
        public Property<string> NameProperty = new Property<string>("a");
        public Property<int> SecondsProperty = new Property<int>(3725);
        public Property<bool> OnProperty = new Property<bool>(true);
        public Property<float> ValueProperty = new Property<float>(0.5f);
        public Property<int> RankProperty = new Property<int>(7);
    }

    class Row : Context
    {
        public Property<string> NameProperty = new Property<string>();
    }

    class ListModel : Context
    {
        public Collection<Row> Rows = new Collection<Row>(false);
    }

    /// <summary>
    /// The optional fill step configures the new component right after it is added.
    /// </summary>
    static T Widget<T>(GameObject parent, string name, System.Action<T> fill = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        T c = go.AddComponent<T>();
        if (fill != null) fill(c);
        return c;
    }

    static B Bind<B>(Component widget, string path) where B : NguiBinding
    {
        B b = widget.gameObject.AddComponent<B>();
        b.Path = path;
        return b;
    }

    [Fact]
    public void ModelValuesShowOnTheirWidgetsAndPolledWidgetsWriteBack()
    {
        GameObject view = new GameObject("View");
        ViewModel model = new ViewModel();
        UILabel time = Widget<UILabel>(view, "Time");
        // convertToTime shows 3725 seconds as 01:02:05, that is 1 h, 2 min and 5 s.
        Bind<NguiTextBindingExtend>(time, "Seconds").convertToTime = true;
        UILabel level = Widget<UILabel>(view, "Level");
        NGUITextBinding levelText = Bind<NGUITextBinding>(level, "Rank");
        // The format and upper case together turn rank 7 into LV.7.
        levelText.format = "Lv.{0}";
        levelText.textCase = TextCase.UpperCase;
        UISprite icon = Widget<UISprite>(view, "Icon");
        Bind<NGUISpriteBinding>(icon, "Name").format = "icon_{0}";
        UIWidget box = Widget<UIWidget>(view, "Box");
        Bind<NguiVisibilityBindingExtend>(box, "On");
        UISlider slider = Widget<UISlider>(view, "Slider");
        Bind<NGUISliderBinding>(slider, "Value");
        // The name binding renames its GameObject using the format, which is why row_a can be
        // found under the view.
        Bind<NguiNameBinding>(Widget<UIWidget>(view, "Named"), "Name").Format = "row_{0}";
        int notified = 0;
        NguiBindingEvtNotify notify = Bind<NguiBindingEvtNotify>(Widget<UIWidget>(view, "Notify"), "Name");
        // ignoreFirst skips the initial value, so only the change to b is counted.
        notify.ignoreFirst = true;
        notify.onChange.Add(new EventDelegate(() => notified++));

        view.AddComponent<NguiRootContext>().SetContext(model);
        Frames(1);

        Assert.Equal("01:02:05", time.text);
        Assert.Equal("LV.7", level.text);
        Assert.Equal("icon_a", icon.spriteName);
        Assert.Equal(0.5f, slider.value);
        Assert.NotNull(view.transform.Find("row_a"));

        // Model changes reach the widgets without waiting a frame, whereas the slider's write-back
        // below needs one frame.
        model.OnProperty.SetValue(false);
        model.NameProperty.SetValue("b");
        Assert.False(box.enabled);
        Assert.Equal("icon_b", icon.spriteName);
        Assert.Equal(1, notified);

        slider.value = 0.25f;
        Frames(1);
        Assert.Equal(0.25f, model.ValueProperty.GetValue());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ExtendSpriteBindingsTakeTheIntAndLeaveTheOldModelWhenTheContextChanges(bool multi)
    {
        GameObject view = new GameObject("View");
        NguiRootContext root = view.AddComponent<NguiRootContext>();
        // UIMultiSprite is used as a UISprite and is given the multi-sprite binding when multi is
        // true.
        UISprite rank = multi ? Widget<UIMultiSprite>(view, "Rank") : Widget<UISprite>(view, "Rank");
        if (multi) Bind<NguiMultiSpriteBindingExtend>(rank, "Rank").format = "rank_{0}";
        else Bind<NguiSpriteBindingExtend>(rank, "Rank").format = "rank_{0}";
        ViewModel first = new ViewModel();
        root.SetContext(first);
        Frames(1);
        Assert.Equal("rank_7", rank.spriteName);

        ViewModel second = new ViewModel();
        second.RankProperty.SetValue(2);
        root.SetContext(second);
        // After the switch, changes to the old model must not reach the sprite, and after the
        // context is cleared the second model's changes must not reach it either.
        first.RankProperty.SetValue(9);

        Assert.Equal("rank_2", rank.spriteName);
        root.SetContext(null);
        second.RankProperty.SetValue(5);
        Assert.NotEqual("rank_5", rank.spriteName);
    }

    [Theory]
    [InlineData(false, "old")]
    [InlineData(true, "")]
    public void EmptyNamesAreSkippedOnlyByThePlainSpriteBinding(bool extend, string shown)
    {
        GameObject view = new GameObject("View");
        ViewModel model = new ViewModel();
        model.NameProperty.SetValue("old");
        UISprite icon = Widget<UISprite>(view, "Icon");
        if (extend) Bind<NGUISpriteBindingExtend>(icon, "Name");
        else Bind<NGUISpriteBinding>(icon, "Name");
        view.AddComponent<NguiRootContext>().SetContext(model);
        Frames(1);

        // The plain binding keeps "old" when given an empty name, while the extended binding
        // writes the empty string.
        model.NameProperty.SetValue("");

        Assert.Equal(shown, icon.spriteName);
    }

    [Fact]
    public void ListShowsOneItemPerRowFromItsTemplate()
    {
        GameObject template = new GameObject("Row");
        Bind<NGUITextBinding>(template.AddComponent<UILabel>(), "Name");
        GameObject view = new GameObject("View");
        GameObject grid = new GameObject("Grid");
        grid.transform.SetParent(view.transform, false);
        // A cellHeight of 50 puts the third row at y -100.
        grid.AddComponent<UIGrid>().cellHeight = 50;
        grid.AddComponent<NguiExistListItemTemplate>().Template = template;
        Bind<NguiListBinding>(grid.transform, "Rows");
        ListModel model = new ListModel();
        view.AddComponent<NguiRootContext>().SetContext(model);
        Frames(1);

        // Rows are added after the context is set, and two frames let the list create and lay out
        // the items.
        for (int i = 0; i < 3; i++)
        {
            Row row = new Row();
            row.NameProperty.SetValue("row" + i);
            model.Rows.Add(row);
        }
        Frames(2);

        Assert.Equal(3, grid.transform.childCount);
        Assert.Equal("row2", grid.transform.GetChild(2).GetComponent<UILabel>().text);
        Assert.Equal(-100f, grid.transform.GetChild(2).localPosition.y);
    }

    ListItemContent RecyclingList(List<int> shown)
    {
        GameObject panelGo = new GameObject("Panel");
        // The panel stays inactive while its clip region and scroll view are set up, and is
        // activated afterwards.
        panelGo.SetActive(false);
        UIPanel panel = panelGo.AddComponent<UIPanel>();
        // The clip region is 300 wide and 400 high, centred at y -150.
        panel.baseClipRegion = new Vector4(0f, -150f, 300f, 400f);
        UIScrollView scroll = panelGo.AddComponent<UIScrollView>();
        scroll.movement = UIScrollView.Movement.Vertical;
        panelGo.SetActive(true);
        GameObject template = new GameObject("Item");
        // Six views of 100 each are recycled across the rows, and onInitializeItem records in
        // shown which real row each view slot holds.
        ListItemContent list = Widget<ListItemContent>(panelGo, "Content", l =>
        {
            l.template = template;
            l.mScroll = scroll;
            l.itemSize = 100;
            l.initialCount = 6;
            l.firstChildBoundsCenter = Vector3.zero;
            l.firstChildBoundsSize = new Vector3(300f, 100f, 0f);
        });
        list.onInitializeItem = (ctx, slot, realIndex) => shown[slot] = realIndex;
        return list;
    }

    [Fact]
    public void RecyclingListWrapsItsViewsWhileScrollingWithoutLosingARow()
    {
        List<int> shown = new List<int> { -1, -1, -1, -1, -1, -1 };
        ListItemContent list = RecyclingList(shown);
        // Init with 19 rows fills the six slots with rows 0 to 5.
        list.Init(19);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, shown);

        for (int step = 0; step < 10; step++)
        {
            // Each step scrolls by 50, and after every step the six shown rows must be
            // consecutive, so no row is skipped or shown twice.
            list.mScroll.MoveRelative(new Vector3(0f, 50f, 0f));
            List<int> sorted = new List<int>(shown);
            sorted.Sort();
            for (int i = 1; i < sorted.Count; i++) Assert.Equal(sorted[i - 1] + 1, sorted[i]);
        }
        // After ten steps, 500 in all, the window must hold rows 4 to 9.
        Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, SortedCopy(shown));
    }

    static int[] SortedCopy(List<int> l)
    {
        List<int> s = new List<int>(l);
        s.Sort();
        return s.ToArray();
    }

    [Fact]
    public void RestrictWithinViewSpringsAVerticalListDownToTheItem()
    {
        ListItemContent list = RecyclingList(new List<int> { 0, 0, 0, 0, 0, 0 });
        list.Init(19);
        UIPanel panel = list.mScroll.panel;

        // Row 8 sits 800 below the content origin at an item size of 100, and 200 frames let the
        // spring settle.
        list.RestrictWithinView_Panel(8);
        Frames(200);

        // The item's point is converted into panel space and must lie within the clip's vertical
        // span, that is the centre y plus or minus half the height.
        Vector3 item = panel.transform.InverseTransformPoint(list.transform.TransformPoint(new Vector3(0f, -800f, 0f)));
        Vector4 clip = panel.finalClipRegion;
        Assert.InRange(item.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f);
    }
}
