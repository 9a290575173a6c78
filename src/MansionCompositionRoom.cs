/// <summary>
/// A composition room component that adds no members to BaseMansionRoom, so it behaves exactly as
/// the base room does.
/// </summary>
public class MansionCompositionRoom :BaseMansionRoom {

}
