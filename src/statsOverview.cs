/*
 * Rebuilds two TextMeshPro panels every frame from the game manager, the stats singleton and the
 * weapon manager. The left panel lists player-wide values: score, level, defensive and movement
 * stats, and each damage type's flat bonus with its percentage boost. The right panel looks up the
 * selected weapon and shows each base value combined with its matching stat, followed by the base
 * value and the stat in parentheses. Stats stored as fractions are multiplied by 100 to show as
 * percentages, and most displayed numbers are rounded to three decimals.
 */
using UnityEngine;
using TMPro;

public class statsOverview : MonoBehaviour
{
    public TextMeshProUGUI textLeft;
    public TextMeshProUGUI textRight;
    public gameManager myGameManager;
    private Weapons weapon;

    void Update()
    {
        textLeft.text = "Player\n\n";
        textLeft.text += "Current score: " + myGameManager.score.ToString() + "\n";
        textLeft.text += "Current level: " + myGameManager.levelDepth.ToString() + "\n\n";
        textLeft.text += "Max HP: " + System.Math.Round(stats.instance.getStat("maxHP"), 3).ToString() + "\n";
        textLeft.text += "Health regen: " + System.Math.Round(stats.instance.getStat("healthRegen"), 3).ToString() + "/s\n";
        // Fraction-valued stats are shown as percentages, so a stored 0.25 appears as 25%.
        textLeft.text += "Armor: " + System.Math.Round((100*stats.instance.getStat("armor")), 3).ToString() + "%\n";
        textLeft.text += "Movement speed: " + System.Math.Round(stats.instance.getStat("movementSpeed"), 3).ToString() + "\n";
        textLeft.text += "Jump height: " + System.Math.Round(stats.instance.getStat("jumpHeight"), 3).ToString() + "\n";
        textLeft.text += "Item Cooldown: " + System.Math.Round((100 * stats.instance.getStat("itemCooldown")), 3).ToString() + "%\n\n";
        textLeft.text += "Luck: " + System.Math.Round((100*stats.instance.getStat("luck")), 3).ToString() + "%\n";
        textLeft.text += "Score gain: " + System.Math.Round((100*stats.instance.getStat("scoreGain")), 3).ToString() + "%\n\n";
        textLeft.text += "Damage\n";
        textLeft.text += "Bullet: " + System.Math.Round(stats.instance.getStat("bulletDmg"), 3).ToString() + " | " + System.Math.Round((100 * stats.instance.getStat("bulletDmgBoost")), 3).ToString() + "%\n";
        textLeft.text += "Pyro: " + System.Math.Round(stats.instance.getStat("pyroDmg"), 3).ToString() + " | " + System.Math.Round((100 * stats.instance.getStat("pyroDmgBoost")), 3).ToString() + "%\n";
        textLeft.text += "Laser: " + System.Math.Round(stats.instance.getStat("laserDmg"), 3).ToString() + " | " + System.Math.Round((100 * stats.instance.getStat("laserDmgBoost")), 3).ToString() + "%\n";
        // The weapon is looked up by the manager's selectedWeapon on every frame, so a weapon
        // switch appears on the next frame. The index must be inside weaponManager's weapons list.
        weapon = weaponManager.instance.weapons[myGameManager.selectedWeapon];
        textRight.text = "Weapon\n\n";
        textRight.text += "Equipped weapon: " + weapon.name + "\n";
        // The damage type picks which flat bonus and boost apply. Any type other than pyro or
        // laser uses the bullet stats.
        if(weapon.damageType == "pyro")
        {
            // Effective damage adds the flat bonus to base damage before applying the boost. For
            // example, base 10, pyroDmg 2 and boost 1.5 give (10+2)*1.5 = 18, shown as "18 ((10 +
            // 2) x 150%)". The two terms inside the parentheses are printed without rounding.
            textRight.text += "Damage: " + System.Math.Round((weapon.damage + stats.instance.getStat("pyroDmg")) * (stats.instance.getStat("pyroDmgBoost")), 3).ToString() + " ((" +  weapon.damage.ToString() + " + " + stats.instance.getStat("pyroDmg").ToString() + ") x " + System.Math.Round(100*stats.instance.getStat("pyroDmgBoost"), 3).ToString() + "%)\n";
        }
        else if(weapon.damageType == "laser")
        {
            textRight.text += "Damage: " + System.Math.Round((weapon.damage + stats.instance.getStat("laserDmg")) * (stats.instance.getStat("laserDmgBoost")), 3).ToString() + " ((" +  weapon.damage.ToString() + " + " + stats.instance.getStat("laserDmg").ToString() + ") x " + System.Math.Round(100*stats.instance.getStat("laserDmgBoost"), 3).ToString() + "%)\n";
        }
        else
        {
            textRight.text += "Damage: " + System.Math.Round((weapon.damage + stats.instance.getStat("bulletDmg")) * (stats.instance.getStat("bulletDmgBoost")), 3).ToString() + " ((" +  weapon.damage.ToString() + " + " + stats.instance.getStat("bulletDmg").ToString() + ") x " + System.Math.Round(100*stats.instance.getStat("bulletDmgBoost"), 3).ToString() + "%)\n";
        }
        
        // Fire rate, accuracy, recoil and reload speed divide the weapon value by the stat, so a
        // higher stat shortens the value. For example, 0.5s / 1.25 = 0.4s.
        textRight.text += "Fire rate: " + System.Math.Round((weapon.fireRate/stats.instance.getStat("fireRate")), 3).ToString() + "s (" +  weapon.fireRate.ToString() + " / " + System.Math.Round(100 * stats.instance.getStat("fireRate"), 3).ToString() + "%)\n";
        // Shot amount is multiplied by the stat, so the shown count can be fractional. For
        // example, 3 x 1.5 shows as 4.5.
        textRight.text += "Shot amount: " + System.Math.Round((weapon.shotAmount * stats.instance.getStat("shotAmount")), 3).ToString() + " (" + weapon.shotAmount.ToString() + " / " + System.Math.Round(100 * stats.instance.getStat("shotAmount"), 3).ToString() + "%)\n";
        textRight.text += "Accuracy: " + System.Math.Round((weapon.accuracy/stats.instance.getStat("accuracy")), 3).ToString() + "° (" + weapon.accuracy.ToString() + "° / " + System.Math.Round(100 * stats.instance.getStat("accuracy"), 3).ToString() + "%)\n";
        // Ammo is first rounded to a whole number using Math.Round's default round-half-to-even
        // rule. So 12 x 1.25 shows 15, and 10 x 1.25 = 12.5 shows 12.
        textRight.text += "Ammo: " + System.Math.Round((System.Math.Round(weapon.maxAmmo * stats.instance.getStat("ammo"))), 3).ToString() + " (" + weapon.maxAmmo.ToString() + " x " + System.Math.Round(100 * stats.instance.getStat("ammo"), 3).ToString() + "%)\n";
        textRight.text += "Recoil: " + System.Math.Round((weapon.recoil/stats.instance.getStat("recoil")), 3).ToString() + " (" + weapon.recoil.ToString() + " / " + System.Math.Round(100 * stats.instance.getStat("recoil"), 3).ToString() + "%)\n";
        textRight.text += "Reload speed: " + System.Math.Round((weapon.reloadSpeed/stats.instance.getStat("reloadSpeed")), 3).ToString() + "s (" + weapon.reloadSpeed.ToString() + " / " + System.Math.Round(100 * stats.instance.getStat("reloadSpeed"), 3).ToString() + "%)\n";
        // Projectile speed is multiplied by the stat, so a larger stat gives faster shots.
        textRight.text += "Projectile speed: " + System.Math.Round((weapon.projectileSpeed*stats.instance.getStat("projectileSpeed")), 3).ToString() + " (" +  weapon.projectileSpeed.ToString() + " x " + System.Math.Round(100 * stats.instance.getStat("projectileSpeed"), 3).ToString() + "%)\n";

        // These combat stats do not depend on the weapon and show only the stat as a percentage.
        textRight.text += "Crit chance: " + System.Math.Round((100 * stats.instance.getStat("crit")), 3).ToString() + "%\n";
        textRight.text += "Crit damage: " + System.Math.Round((100 * stats.instance.getStat("critDmg")), 3).ToString() + "%\n";
        textRight.text += "Gloating: " + System.Math.Round((100 * stats.instance.getStat("gloating")), 3).ToString() + "%\n";
        textRight.text += "Shield break: " + System.Math.Round((100 * stats.instance.getStat("shieldBreak")), 3).ToString() + "%\n";
    }
}
