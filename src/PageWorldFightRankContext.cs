/*
 * Holds bindable data for the world fight ranking view: single and society rank collections, two
 * grade strings stored in Property objects, and two items for the user's own entries.
 */
using EZData;

public class PageWorldFightRankContext : Context
{
    public Collection<WorldFightRankItem> SingleRanks { get { return _privateSingleRanks; } }
    readonly Collection<WorldFightRankItem> _privateSingleRanks = new Collection<WorldFightRankItem>(false);

    public Collection<WorldFightRankItem> SocietyRanks { get { return _privateSocietyRanks; } }
    readonly Collection<WorldFightRankItem> _privateSocietyRanks = new Collection<WorldFightRankItem>(false);

    public Property<string> CastellanGradeProperty { get { return _privateCastellanGradeProperty; } }
    /// <summary>
    /// The plain string gets and sets the value of the backing property.
    /// </summary>
    public string CastellanGrade { get { return CastellanGradeProperty.GetValue(); } set { CastellanGradeProperty.SetValue(value); } }
    readonly Property<string> _privateCastellanGradeProperty = new Property<string>();
    public Property<string> UnitedGradeProperty { get { return _privateUnitedGradeProperty; } }
    public string UnitedGrade { get { return UnitedGradeProperty.GetValue(); } set { UnitedGradeProperty.SetValue(value); } }
    readonly Property<string> _privateUnitedGradeProperty = new Property<string>();

    /// <summary>
    /// Both items are created once in the constructor and only a private setter exists, so these
    /// references stay the same for the context's lifetime.
    /// </summary>
    public WorldFightRankItem UserItem { get; private set; }
    public WorldFightRankItem UserSocietyItem { get; private set; }

    public PageWorldFightRankContext()
    {
        UserItem = new WorldFightRankItem();
        UserSocietyItem = new WorldFightRankItem();
    }
}
