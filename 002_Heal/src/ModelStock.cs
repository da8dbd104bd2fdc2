/*
 * Loads each model file once and caches it by full path in a disposable dictionary; Remove
 * disposes a model before dropping it and ignores unknown IDs, and GetRef returns null for a null
 * path and throws for one never added.
 */
using Jalvetro;
using System.Collections.Generic;

namespace Heal
{
  public static class ModelStock
  {
    public static DisposableDict<string, Model> Models
      = new DisposableDict<string, Jalvetro.Model>();
    public static void Dispose()
    {
      Models.Dispose();
    }
    // デフォルトのモデルに参照を登録する
    public static void AddFromFile(string fullPath)
    {
      if (!Models.ContainsKey(fullPath))
      // 登録されていなければここでファイルから読み込み
      {
        Model model = new Model();
        model.LoadFromFile(fullPath);
        Models.Add(fullPath, model);
      }
    }
    public static void Remove(string iD)
    {
      if(Models.ContainsKey(iD))
      {
        Models[iD].Dispose();
        Models.Remove(iD);
      }
    }
    public static Model GetRef(string fullPath)
    {
      if(fullPath == null) return null;
      return Models[fullPath];
    }

  }
}
