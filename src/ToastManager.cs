using UnityEngine;

public class ToastManager
{
    public static ToastManager instance;
    /// <summary>
    /// Created on first access and then kept for the rest of the process.
    /// </summary>
    public static ToastManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ToastManager();
            }
            return instance;
        }
    }
    
    public void ShowToast(string str)
    {
    }
}
