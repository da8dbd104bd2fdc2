/*
 * Loads each animation file once and caches it by full path, numbering new animations from a
 * shared counter; GetRef returns null for a null path and throws for a path never added.
 */
using System.Collections.Generic;
using Jalvetro;

namespace Heal
{
  public static class AnimStock
  {
    static private int count = 0;
    public static Dictionary<string, Anim> Anims = new Dictionary<string, Anim>();
    public static void AddFromFile(string fullPath)
    {
      // 登録されていなかったら読み込み
      if (!Anims.ContainsKey(fullPath))
      {
        Anim anim = new Anim(count++);
        anim.LoadFromFile(fullPath);
        Anims.Add(fullPath, anim);
      }
    }
    public static Anim GetRef(string fullPath)
    {
      if(fullPath == null) return null;
      return Anims[fullPath];
    }
  }
}
