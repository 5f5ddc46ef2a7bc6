using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The passive-skill part of the battle controls. A passive bean gives a point; for the local player the
/// panel then offers choiceCount random passives (buttons "Passive_" + id) and the one touched is learned;
/// a robot learns a random one at once. Learned passives are listed (AddUIPassive).
/// </summary>
public class PassivePanel : MonoBehaviour
{
    public GameObject objChoose;
    public Text txtChoiceTemplate;
    public Transform ownedRoot;
    public Text txtOwnedTemplate;
    public int choiceCount = 3;

    private List<GameObject> _choices = new List<GameObject>();
    private List<GameObject> _owned = new List<GameObject>();

    /// <summary>
    /// Starts the panel empty: no choice offered, nothing listed.
    /// </summary>
    public void InitPassiveSkill()
    {
        txtChoiceTemplate.gameObject.SetActive(false);
        txtOwnedTemplate.gameObject.SetActive(false);
        ClearChoices();
        foreach (GameObject obj in _owned)
        {
            Destroy(obj);
        }
        _owned.Clear();
    }

    /// <summary>
    /// Lists the passives the local player already has (after a reconnect).
    /// </summary>
    public void UpdateMyPassiveSkillList()
    {
        foreach (string id in PlayerCtrl.LocalPlayerInstance.ppData.PassiveSkillList)
        {
            PassiveData data = BaseRefDataSingleton<RefPassiveDataList>.Instance.GetDataByID(id);
            if (data != null)
            {
                AddUIPassive(data);
            }
        }
    }

    /// <summary>
    /// Spends the player's passive points: a robot learns a random passive at once; the local player is
    /// offered a choice, unless one is already on show.
    /// </summary>
    public void CreateRandomSkill(PlayerCtrl pc)
    {
        List<PassiveData> all = new List<PassiveData>(BaseRefDataSingleton<RefPassiveDataList>.Instance.refList);
        if (all.Count == 0 || pc.ppData.PassivePoint <= 0)
        {
            return;
        }
        if (pc != PlayerCtrl.LocalPlayerInstance)
        {
            Learn(pc, all[Random.Range(0, all.Count)]);
            return;
        }
        if (_choices.Count > 0)
        {
            return;
        }
        for (int i = 0; i < choiceCount && all.Count > 0; i++)
        {
            PassiveData data = all[Random.Range(0, all.Count)];
            all.Remove(data);
            GameObject choice = CommonFunction.GetItemWnd(objChoose, txtChoiceTemplate.gameObject);
            choice.name = "Passive_" + data.Id;
            choice.GetComponent<Text>().text = data.Id;
            choice.SetActive(true);
            CommonFunction.SetButtonClick(choice, _obj =>
            {
                ClearChoices();
                Learn(pc, data);
            });
            _choices.Add(choice);
        }
        objChoose.SetActive(true);
    }

    /// <summary>
    /// Lists a learned passive.
    /// </summary>
    public void AddUIPassive(PassiveData data)
    {
        GameObject item = CommonFunction.GetItemWnd(ownedRoot.gameObject, txtOwnedTemplate.gameObject);
        item.name = "Owned_" + data.Id;
        item.GetComponent<Text>().text = data.Id;
        item.SetActive(true);
        _owned.Add(item);
    }

    private void Learn(PlayerCtrl pc, PassiveData data)
    {
        pc.ppData.PassivePoint--;
        pc.SetPassiveSkill(data);
        if (pc.ppData.PassivePoint > 0)
        {
            CreateRandomSkill(pc);
        }
    }

    private void ClearChoices()
    {
        foreach (GameObject obj in _choices)
        {
            Destroy(obj);
        }
        _choices.Clear();
        objChoose.SetActive(false);
    }
}
