/*
 * Displays and clamps the shared static counters: a text tagged "Spécifique" shows lives and any
 * other shows gold, and each frame gold is held to 0–300 and lives to 0–9.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour {
    [System.NonSerialized]
    public static int life = 3, gold;
    private Text text;


    void Awake()
    {
        text = GetComponent(typeof(Text)) as Text;
    }

    void Update()
    {
        if (gameObject.tag == "Spécifique")
            text.text = "X " + life;
        else
            text.text = "X " + gold;

        if (gold <= 0)
            gold = 0;
        else if (gold >= 300)
            gold = 300;

        if(life <= 0)
            life = 0;
        else if(life >= 9)
            life = 9;

    }
}
