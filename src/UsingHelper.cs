/*
 * Runs onCreate in the constructor and onDispose on every Dispose call, so a using block pairs the
 * two actions. Null callbacks are skipped.
 */
using System;

public class UsingHelper : IDisposable
{
    DVoid m_onDispose;
    
    public UsingHelper(DVoid onCreate, DVoid onDispose)
    {
        if (onCreate != null)
        {
            onCreate();
        }
             
        m_onDispose = onDispose;
    }
    
    #region IDisposable 成员
    public void Dispose()
    {
        if (m_onDispose != null)
        {
            m_onDispose();
        }
    }
    #endregion
}
