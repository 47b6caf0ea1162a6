/*
 * Holds the player's saved progress as plain fields: orb counts, health, the three sword levels,
 * position, name, the invincibility flag and four level-cleared flags. One constructor copies
 * these from a live IrisBase when saving, and the other builds the starting values for a new
 * player name. Both constructors assign every field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// BinaryFormatter in SaveSystem can only write and read types marked with this attribute.
/// </summary>
[System.Serializable]
public class IrisData
{
    //Resources
    public int redResourceOrbs;
    public int blueResourceOrbs;
    public int yellowResourceOrbs;

    //Health
    public int currentHealth;
    public int maxHealth;

    //Sword Levels
    public int redSwordLevel;  
    public int blueSwordLevel; 
    public int yellowSwordLevel; 

    //Scene Differences
    public float[] position;
    public string playerName;
    public bool invincibileCheatActive;

    //Level Switches
    public bool tutorialCleared;
    public bool level1Cleared;
    public bool level2Cleared;
    public bool level3Cleared;

    //SAVE DATA
    public IrisData(IrisBase iris)
    {
        //Resources
        redResourceOrbs = iris.numberOfRedOrbs;
        blueResourceOrbs = iris.numberOfBlueOrbs;
        yellowResourceOrbs = iris.numberOfYellowOrbs;

        //Health
        currentHealth = iris.irisCurrentHealth;
        maxHealth = iris.irisMaxHealth;

        //Swords
        redSwordLevel = iris.redSwordLevel;
        blueSwordLevel = iris.blueSwordLevel;
        yellowSwordLevel = iris.yellowSwordLevel;

        ///Position
        position = new float[3];
        // Position is kept as three floats in x, y, z order, taken from the object's transform.
        position[0] = iris.transform.position.x;
        position[1] = iris.transform.position.y;
        position[2] = iris.transform.position.z;

        //Scene Differences
        playerName = iris.playerName;
        // The stored field name differs, but the value comes from the player's permanent
        // invincibility flag.
        invincibileCheatActive = iris.isPermanentInvincible;

        //Level Switches
        tutorialCleared = iris.tutorialCleared;
        level1Cleared = iris.level1Cleared;
        level2Cleared = iris.level2Cleared;
        level3Cleared = iris.level3Cleared;

    }

    //INITIAL SAVE DATA
    public IrisData(string playerName_)
    {
        //Resources
        redResourceOrbs = 0;
        blueResourceOrbs = 0;
        yellowResourceOrbs = 0;

        //Health
        currentHealth = 100;
        // A new player starts at 100 of 100 health. All sword levels start at 0, which the sword
        // component maps to its first sprite and base damage.
        maxHealth = 100;

        //Swords
        redSwordLevel = 0;
        blueSwordLevel = 0;
        yellowSwordLevel = 0;

        //Scene Differences
        playerName = playerName_;
        invincibileCheatActive = false;

        //Level Switches
        tutorialCleared = false;
        level1Cleared = false;
        level2Cleared = false;
        level3Cleared = false;

        ///Position
        position = new float[3];
        position[0] = 0;
        position[1] = 0;
        position[2] = 0;
    }
}
