/*
 * Data context for a team leaderboard page. The title and season title are exposed both as
 * observable properties for bindings and as plain get/set wrappers, beside a collection of rows,
 * and ClickClose hides the page.
 */
using Debug = MyDebug.Debug;
using Collection = EZData.Collection;
using Context = EZData.Context;
using EZData;



public class TeamLeaderboardModel : Context {
    public Property<string> TitleProperty {
        get { return _privateTitleProperty; }
    }
    private readonly Property<string> _privateTitleProperty = new Property<string>();

    /// <summary>
    /// Title reads and writes the value held by TitleProperty, so bindings to either one see the
    /// same value.
    /// </summary>
    public string Title {
        get { return TitleProperty.GetValue(); }
        set { TitleProperty.SetValue(value); }
    }

    public Property<string> SeasonTitleProperty {
        get { return _privateSeasonTitleProperty; }
    }
    private readonly Property<string> _privateSeasonTitleProperty= new Property<string>();

    public string SeasonTitle {
        get { return SeasonTitleProperty.GetValue(); }
        set { SeasonTitleProperty.SetValue(value); }
    }

    public Collection<TeamLeaderboardItemModel> Table {
        get { return _privateTable; }
    }
    private readonly Collection<TeamLeaderboardItemModel> _privateTable = new Collection<TeamLeaderboardItemModel>(false);

    public void ClickClose() {
        MonoSingleton<PageController>.inst.HidePage("TeamLeaderboardPage");
    }
}
