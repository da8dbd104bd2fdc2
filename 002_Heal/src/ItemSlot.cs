/*
 * Pairs an item type with a flag that marks whether the slot is filled.
 */
namespace Heal
{
	public class ItemSlot
	{

		public ItemType IType;
		public bool Exists = false;

		public ItemSlot()
		{

		}


	}
}
