/*
 * A serializable record whose fields are all kept as strings.
 */
using UnityEngine;
[System.Serializable]
public class Data  {

    public string id;

    public string state;

    public string timeInterval;

    public string totalClickTime;

    public string act;
}
