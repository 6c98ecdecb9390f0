/*
 * A clickable 3D menu item: its material turns red on mouse-over and white on exit, and a click
 * quits when isQuit is set or else loads the scene at build index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuControl : MonoBehaviour
{
    public bool isQuit;

    public void  OnMouseEnter()
    {
        gameObject.GetComponent<Renderer>().material.color = Color.red;
    }

    public void  OnMouseExit()
    {
        gameObject.GetComponent<Renderer>().material.color = Color.white;
    }

    public void  OnMouseDown()
    {
        if (isQuit)
            Application.Quit();
        else
        {
            Application.LoadLevel(1);
        }
    }

    public void  Main()
    {
    }
}
