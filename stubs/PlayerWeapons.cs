// Stand-in for the FPS kit's weapon holder (PlayerWeapons, on FPSWeapon): no weapon is drawn or
// fired; selecting one makes it the only active weapon of the list and remembers it.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weapons;
    public int currentWeapon;

    public IEnumerator SelectWeapon(int index)
    {
        for (int k = 0; k < weapons.Length; k++)
        {
            weapons[k].SetActive(k == index);
        }
        currentWeapon = index;
        yield return null;
    }
}
