/*
 * Base for named UI controllers: a subclass supplies CreateRoutine, which StartRoutine returns
 * unchanged, sets the protected Ready flag that IsReady reports, and may override Unsubscribe to
 * detach its event handlers.
 */
using System.Collections;
namespace ListItems
{
    public class ControllerBase
    {

        string name;
        protected bool Ready;

        /// <summary>
        /// Being private, this constructor forces every subclass to pass a name through the string
        /// constructor, which is the only place name is set.
        /// </summary>
        private ControllerBase() { }

        public string Name
        {
            get
            {
                return name;
            }
            private set { }
        }

        public ControllerBase(string canshu)
        {
            name = canshu;
            Ready = false;
        }

        public IEnumerator StartRoutine()
        {
            return CreateRoutine();
        }

        public virtual IEnumerator CreateRoutine()
        {

            return null;
        }

        public bool IsReady()
        {

            return Ready;

        }

        public virtual void Unsubscribe()
        {

        }

    }
}
