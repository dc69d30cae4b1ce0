/*
 * Plain public fields with no logic of their own, which other components and the scene read and
 * write directly. The scene owns whole item sets by setting every field that starts with Armor or
 * Sword through reflection. The bars follow HPF and SPF, which the tests keep at current over
 * maximum, as 400/500 = 0.8. An empty lang gets the English text.
 */
using UnityEngine;

/// <summary>
/// The player's saved data that the other scripts read: owned items, map progress, stats and
/// settings.
/// </summary>
public class DataManager : MonoBehaviour {
	public bool Armor1, Armor2, Armor3, Armor4, Armor5, Armor6, Armor7, Armor8, Armor9;
	public bool Helmet1, Helmet2, Helmet3, Helmet4, Helmet5, Helmet6, Helmet7, Helmet8, Helmet9, Helmet10, Helmet11;
	public bool Boot1, Boot2, Boot3, Boot4, Boot5, Boot6, Boot7, Boot8;
	public bool Shield1, Shield2, Shield3, Shield4, Shield5, Shield6, Shield7, Shield8, Shield9, Shield10;
	public bool Axe1, Axe2, Axe3, Axe4, Axe5, Axe6, Axe7, Axe8;
	public bool Dagger1, Dagger2, Dagger3, Dagger4, Dagger5, Dagger6, Dagger7, Dagger8;
	public bool Mace1, Mace2, Mace3, Mace4, Mace5, Mace6, Mace7, Mace8;
	public bool Spear1, Spear2, Spear3, Spear4, Spear5, Spear6, Spear7, Spear8;
	public bool Sword1, Sword2, Sword3, Sword4, Sword5, Sword6, Sword7, Sword8;
	public bool bgmBool;
	public int MapOpen;
	public int CurrentHP, rHP, CurrentSP, rSP;
	public int rATK, rDEX, rCrit, PEN, CurrentElement;
	public float HPF, SPF;
	public string lang = "";
}
