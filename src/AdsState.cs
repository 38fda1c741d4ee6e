/*
 * A plain holder that pairs an id string with a state string.
 */
using UnityEngine;

public class AdsState  {

    public string id;

    public string state;
}
