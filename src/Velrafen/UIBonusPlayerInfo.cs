/*
 * One row of the bonus list that copies a player's nickname and time string, as received, into two
 * text fields.
 */
using Velrafen.Server;
using TMPro;
using UnityEngine;

namespace Velrafen
{
    public class UIBonusPlayerInfo : MonoBehaviour
    {
        public TMP_Text TxtName;
        public TMP_Text TxtTime;

        public void Init(BonusPlayerInfo playerInfo)
        {
            TxtName.text = playerInfo.nick_name;
            TxtTime.text = playerInfo.time;
        }
    }
}
