/*
 * Shared instances made through reflection: Singleton<T> builds one T per closed generic type in
 * its static constructor, while SingletonForm<T> builds its form on demand and again whenever the
 * last one is null or disposed.
 */
namespace GalviDex.Base
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class Singleton<T> where T : class
  {
    public static T Instance;
 
    static Singleton() {
      // The flags leave out Public, so T needs a non-public parameterless constructor.
      Instance = typeof(T).InvokeMember(
        typeof(T).Name,
        System.Reflection.BindingFlags.CreateInstance |
          System.Reflection.BindingFlags.Instance |
          System.Reflection.BindingFlags.NonPublic,
        null, null, null) as T;
    }
  }
  
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class SingletonForm<T> where T : System.Windows.Forms.Form
  {
    private static T Instance;
 
    static SingletonForm() {}
    
    public static T GetInstance() {
      // A closed form is disposed, so this check makes a fresh one instead of returning the dead
      // instance.
      if (Instance == null || Instance.IsDisposed) {
        Instance = typeof(T).InvokeMember(
          typeof(T).Name,
          System.Reflection.BindingFlags.CreateInstance |
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.NonPublic,
          null, null, null) as T;
      }
      return Instance;
    }
  }
}
