/*
 * Notification of command type 4445 carrying pocket_type as a byte and two Common.IntVector lists,
 * active_poses and inactive_poses. Unlike ItemActivate_Re, the positions here are plain ints
 * rather than Rpcdata.ItemPosLoc entries.
 */
namespace LANRAREL
{
    public class ItemActivePosesNotify : Command
    {
        public const int COMMAND_TYPE = 4445;
        public byte pocket_type;
        public Common.IntVector active_poses;
        public Common.IntVector inactive_poses;

        public ItemActivePosesNotify() : base(4445)
        {
            pocket_type = 0;
            active_poses = new Common.IntVector();
            inactive_poses = new Common.IntVector();
        }

        public override object Clone()
        {
            ItemActivePosesNotify g = new ItemActivePosesNotify();
            g.pocket_type = this.pocket_type;
            g.active_poses = (Common.IntVector)this.active_poses.Clone();
            g.inactive_poses = (Common.IntVector)this.inactive_poses.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.pocket_type);
            os.marshal(this.active_poses);
            os.marshal(this.inactive_poses);
            return os;
        }

        /// <summary>
        /// The byte is read first. Then active_poses and inactive_poses are filled in place, in the
        /// same order marshal writes them.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.pocket_type = os.unmarshal_byte();
            os.unmarshal(this.active_poses);
            os.unmarshal(this.inactive_poses);
            return os;
        }
    }
}
