/*
 * Plays a named animation on the character sprite's animation component.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public exSprite character;

    private void PlaySpriteAnim(string _name)
    {
        character.spanim.Play(_name);
    }
}
