/*
 * Contracts shared by scene objects: IHasPost for units that take a post, move to it and act from
 * it, IHasShadow for objects that report their size and position, and IWorld for the scene root,
 * billboard rotations and adding VFX.
 */
using Jalvetro;

namespace Heal {
    public interface IHasPost {
        void SetPost(int r, int f);
        int GetSizeW();
        int GetSizeD();
        bool CheckRemove();
        void MoveToPost();
        bool IsOnPost();
        void MakeNextAttack();
        void ActOnPost();
        void ActOnPost1stRank();
        void Banish();
    }

    public interface IHasShadow {
        int GetSizeW();
        int GetSizeD();
        float GetTransX();
        float GetTransY();
        float GetTransZ();
        bool CheckRemove();
    }

    public interface IWorld {
        In3D GetRootRef();
        Quate GetBillboardQuat();
        Quate GetBillboardYQuat();
        void AddVFX(VFX src);
    }


}
