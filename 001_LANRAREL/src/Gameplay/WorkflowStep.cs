namespace Gameplay
{
    internal class WorkflowStep : SingleActionTask
    {
        public WorkflowStep(Player player, Metadata.Template template, Player target) : base(player, template, target)
        {

        }

        protected override zz Begin()
        {
            // When hds is null, no position is recorded, but hdv is still set.
            if (this.hds != null)
            {
                this.hdr.a(((SceneNode)this.hds).GetPosition());
            }

            this.hdv = true;
            return zz.g;
        }
        protected override zz Continue()
        {
            this.hef = false;

            // A null or empty hea leaves hdr unchanged.
            if (!ExtendedString.IsNullOrEmpty(this.hea))
            {
                this.hdr.e(this.hea);
            }

            return zz.g;
        }
        protected override zz Cancel()
        {
            this.hef = false;
            // Cancel returns zz.h, while Begin and Continue return zz.g.
            return zz.h;
        }
        protected override bool ShouldRetry()
        {
            return false;
        }

        public override bool CanPause()
        {
            return false;
        }
    }
}
