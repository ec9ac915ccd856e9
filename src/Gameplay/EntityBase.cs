/*
 * Entity keyed by a long Id, which stays Defaults.MaxLong until SetId is called; the hash code
 * follows the Id.
 */
using App.Layout;

namespace Gameplay
{
    public class EntityBase
    {
        protected long Id = Defaults.MaxLong;

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public virtual long GetId()
        {
            return Id;
        }

        public virtual void SetId(long id)
        {
            Id = id;
        }
    }
}
