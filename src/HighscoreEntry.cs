/*
 * Holds one recorded time and orders entries by ascending time, so sorting puts the fastest entry
 * first.
 */
using UnityEngine;

public class HighscoreEntry : System.IComparable<HighscoreEntry>
{
    public float time;

    public int CompareTo(HighscoreEntry other) {
        if (other.time < this.time) {
            return 1;
        }
        else if (other.time > this.time) {
            return -1;
        }
        else {
            return 0;
        }
    }
}
