/*
 * Holds the state of one boat. The type doubles as the starting life count. Two sets of offsets,
 * suffixed h and v, are stored as given. Orientation starts at 0. posx and posy start at -1,
 * outside any grid index, until they are set.
 */
using UnityEngine;

[System.Serializable]
public class BoatObject
{
    public int type = default(int);
    public string name = default(string);
    public bool coule = default(bool);
    public int nblife = default(int);
    public float decalxh = default(float);
    public float decalyh = default(float);
    public float decalzh = default(float);
    public float decalxv = default(float);
    public float decalyv = default(float);
    public float decalzv = default(float);
    public int orientation = default(int);
    public int posx = -1;
    public int posy = -1;

    public BoatObject(int type, string name, float decalxh, float decalyh, float decalzh, float decalxv, float decalyv, float decalzv)
    {
        this.name = name;
        // Life count starts equal to type, so a type-3 boat starts with 3.
        nblife = type;
        this.type = type;
        this.decalxh = decalxh;
        this.decalyh = decalyh;
        this.decalzh = decalzh;
        this.decalxv = decalxv;
        this.decalyv = decalyv;
        this.decalzv = decalzv;
        orientation = 0;
        Boo.Lang.Builtins.print("creation bateau");
    }

    public virtual string getname() => name;
    public virtual int gettype() => type;
}
