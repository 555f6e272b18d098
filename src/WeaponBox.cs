/// <summary>
/// A market box for a weapon.
/// </summary>
public class WeaponBox : CharacterBox {
}
