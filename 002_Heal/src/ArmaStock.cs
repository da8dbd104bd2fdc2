/*
 * Loads each armature file once and caches it by full path; GetCopy returns a new Arma constructed
 * from the cached one, null for a null ID, and throws for an ID never added.
 */
using System.Collections.Generic;
using Jalvetro;

namespace Heal
{
  public static class ArmaStock
  {
    static private Dictionary<string, Arma> armas = new Dictionary<string, Arma>();

    public static void AddFromFile(string fullPath)
    {
      if(!armas.ContainsKey(fullPath))
      {
        Arma newData = new Arma();
        newData.LoadFromFile(fullPath);
        armas.Add(fullPath, newData);
      }
    }
    public static Arma GetCopy(string armaID)
    {
      if(armaID == null) return null;
      return new Arma(armas[armaID]);
    }

  }
}
