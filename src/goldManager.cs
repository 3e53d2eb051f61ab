/*
 * Keeps the gold total in PlayerPrefs under "getGoldKey". Each call reads the stored value fresh
 * and writes the result back, so nothing is held in memory.
 */
using UnityEngine;

public class goldManager : SingletonMono<goldManager>
{
    string getGoldKey = "getGoldKey";

    public int getGold()
    {
        return PlayerPrefs.GetInt(getGoldKey, 0);

    }
    public void setGold(int gold)
    {
        PlayerPrefs.SetInt(getGoldKey, gold); 
    }

    public void addGold(int goldCount)
    {
      int gold= getGold();
        gold += goldCount;
        setGold(gold);
    }
    public bool useGold(int goldCount)
    {
        int gold = getGold();
        // Spending fails and leaves the balance untouched when it is short; an exact balance is
        // allowed and drops it to 0.
        if (gold < goldCount) {
            return false;
        }
        setGold(gold-goldCount);
        return true;
    }

    public bool canUseGold(int goldCount)
    {
        int gold = getGold();
        return  gold>=goldCount;
    }
}
