/*
 * Pairs a window's view and UI objects. Opening shows both and, except for the shop, closes the
 * previous window and becomes current; the shop opens on top and returns the previous window.
 */
using UnityEngine;
using System;


[Serializable]
public class GameWindow
{
    public WindowType windowType;
    public GameObject view;
    public GameObject ui;

    public GameWindow fOpen(GameWindow curentWindow)
    {
        view.SetActive(true);
        ui.SetActive(true);
        if(this.windowType == WindowType.Shop)
        {
            return curentWindow;
        }else
        {

            if (curentWindow != null)
            {
                curentWindow.fClose();
            }
            return this;
        }
    }

    public void fClose()
    {
        view.SetActive(false);
        ui.SetActive(false);
    }
}

public enum WindowType
{
    Deck = 0,
    Garderob = 1,
    Shop = 2
}
