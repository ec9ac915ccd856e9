/*
 * Turns invitation packets from the server into CoupleManager calls. Each handler casts the
 * protocol, logs it, then dispatches on the invitation type, and types with no case are ignored.
 * If the packet is of another class, the as cast gives null and the log line throws.
 */
using UnityEngine;
using ListItems;

namespace ActivityControllers
{
    static class InvitationHandlers
    {
        /// <summary>
        /// Type a is forwarded only while InviteController.CanInvite() is true and is dropped
        /// otherwise. Types b and f are always forwarded.
        /// </summary>
        public static void HandleInvitationRequest(LANRAREL.IO.Protocol g)
        {
            LANRAREL.InvationRequest proto = g as LANRAREL.InvationRequest;
            UnityEngine.Debug.Log(string.Format("InvationRequest,type:{0}\ninviter:{1},inviteid:{2}", (InvitationType)proto.itype, proto.inviter, proto.inviteid));
            switch ((InvitationType)proto.itype)
            {
                case InvitationType.a:
                    if (InviteController.CanInvite())
                        CoupleManager.GetInstance().OnLoverRequest(proto);
                    break;
                case InvitationType.b:
                    CoupleManager.GetInstance().OnBreakUpRequest(proto);
                    break;
                case InvitationType.f:
                    CoupleManager.GetInstance().OnMarriageProposal(proto);
                    break;
            }
        }
     

        public static void HandleInvitationPostResponse(LANRAREL.IO.Protocol g)
        {
            LANRAREL.InvationPost_Re proto = g as LANRAREL.InvationPost_Re;
            UnityEngine.Debug.Log(string.Format("InvationPost_Re,type:{0},invitee:{1},retcode:{2}", (InvitationType)proto.itype, proto.invitee, (InvitationAckType)proto.retcode));
            // Retcodes 0 and 6201 both go on to dispatch. Any other code shows its error text in a
            // popup and returns, so CoupleManager is not told about the answer.
            if (proto.retcode != 0 && proto.retcode != 6201)
            {
                SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(proto.retcode), PopupMessage.MessageBoxStyle.Default, true);
                return;
            }

            switch ((InvitationType)proto.itype)
            {
                case InvitationType.a:
                    CoupleManager.GetInstance().OnLoverRequestAnswered(proto);
                    break;
                case InvitationType.b:
                    CoupleManager.GetInstance().OnBreakUpRequestAnswered(proto);
                    break;
                case InvitationType.c:
                    CoupleManager.GetInstance().OnForceBreakUpAnswered(proto);
                    break;
                case InvitationType.f:
                    CoupleManager.GetInstance().OnMarriageProposalAnswered(proto);
                    break;
            }
        }
     
    }
}
