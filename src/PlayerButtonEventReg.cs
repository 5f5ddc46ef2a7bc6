using System.Collections.Generic;
using CustomInput;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The local player's battle controls (on the joystick prefab): the stick walks the player, one button per
/// active skill ("Skill_" + id, cloned from txtSkillTemplate) casts it on release at the auto-aim target (or
/// straight ahead) when it is off cooldown; holding the weapon's skill charges it (PlayerCtrl.PressTime, shown
/// by the scene's PressIconLogic). The passive panel hands out passive skills. Silence greys the skill buttons.
/// </summary>
public class PlayerButtonEventReg : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static PlayerButtonEventReg instance;

    /// <summary>
    /// The stick the player drags; its drag sets CubeInput's shared direction, read each frame here.
    /// </summary>
    public CubeInput joyStick;
    public Transform skillRoot;
    public Text txtSkillTemplate;
    public PassivePanel PassivePanel;

    [HideInInspector]
    public bool inSilence;

    private PlayerCtrl _pc;
    private SearchSystem _search;
    private bool _moving;
    private List<RuneSkillData> _skills = new List<RuneSkillData>();
    private List<Text> _skillBtns = new List<Text>();
    private RuneSkillData _held;
    private bool _charging;

    private void Awake()
    {
        instance = this;
        txtSkillTemplate.gameObject.SetActive(false);
    }

    /// <summary>
    /// Binds the controls to the local player and makes the buttons of its active skills.
    /// </summary>
    public void Init(PlayerCtrl pc)
    {
        _pc = pc;
        _search = pc.search_T.GetComponent<SearchSystem>();
        InitSkillButtonByRune((pc.SkillComponent as SkillComponent_Normal).ActiveSkills.ToArray());
    }

    /// <summary>
    /// One button per skill, in place of the old ones.
    /// </summary>
    public void InitSkillButtonByRune(RuneSkillData[] skills)
    {
        foreach (Text btn in _skillBtns)
        {
            Destroy(btn.gameObject);
        }
        _skillBtns.Clear();
        _skills.Clear();
        for (int i = 0; i < skills.Length; i++)
        {
            RuneSkillData dt = skills[i];
            GameObject obj = CommonFunction.GetItemWnd(skillRoot.gameObject, txtSkillTemplate.gameObject);
            obj.name = "Skill_" + dt.SkillId;
            obj.SetActive(true);
            obj.AddComponent<Button>().interactable = !inSilence;
            _skills.Add(dt);
            _skillBtns.Add(obj.GetComponent<Text>());
        }
    }

    /// <summary>
    /// Silences (or frees) every skill button.
    /// </summary>
    public void SilenceAllSkill(bool silence)
    {
        SilenceAllRuneSkill(silence);
    }

    public void SilenceAllRuneSkill(bool silence)
    {
        inSilence = silence;
        foreach (Text btn in _skillBtns)
        {
            btn.GetComponent<Button>().interactable = !silence;
        }
    }

    /// <summary>
    /// A finger goes down on a skill button: the weapon's skill starts charging.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        int i = _skillBtns.FindIndex(btn => btn.gameObject == eventData.rawPointerPress);
        if (i < 0 || !_skillBtns[i].GetComponent<Button>().interactable)
        {
            return;
        }
        _held = _skills[i];
        SkillEntityCharge charge = _pc.SkillComponent.SkillEntityCharge;
        _charging = charge != null && charge.SkillId == _held.SkillId;
        if (_charging)
        {
            MyGameMgr_Extensions_Normal.instance.PressIconLogic.MoveStart(eventData.position);
        }
    }

    /// <summary>
    /// The finger comes up: the held skill is cast with the charge gathered.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (_held == null)
        {
            return;
        }
        if (_charging)
        {
            MyGameMgr_Extensions_Normal.instance.PressIconLogic.End(true);
        }
        CastSkill(_held);
        _pc.PressTime = _pc.InitPressTime;
        _held = null;
        _charging = false;
    }

    private void CastSkill(RuneSkillData dt)
    {
        if (!_pc.CanAttack || _pc.SkillComponent.InSkillCD(dt.SkillId))
        {
            return;
        }
        CharacterBaseCtrl target = _search.Target;
        Transform model = _pc.characterAni.transform;
        Vector3 aim = target != null ? target.transform.position : _pc.transform.position + model.forward * dt.Distance;
        Vector3 dir = aim - _pc.transform.position;
        dir.y = 0;
        if (dir != Vector3.zero)
        {
            model.rotation = Quaternion.LookRotation(dir);
        }
        _pc.SkillComponent.UseSkill(dt.SkillId, new SkillTarget(model.eulerAngles, aim, target != null ? target.OwnerID : "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false));
        _pc.SkillComponent.GetSkillItemBySkillId(dt.SkillId).GoToCD(true);
    }

    private void Update()
    {
        if (_pc == null)
        {
            return;
        }
        Vector3 axis = CubeInput.GetAxisDir(1f);
        Vector2 dir = new Vector2(axis.x, axis.z);
        if (dir != Vector2.zero)
        {
            if (!_moving)
            {
                _moving = true;
                _pc.JoyStickMoveStart();
            }
            _pc.JoyStickControlMove(dir);
        }
        else if (_moving)
        {
            _moving = false;
            _pc.JoyStickMoveEnd(true);
        }
        if (_charging)
        {
            _pc.PressTime = Mathf.Min(_pc.PressTime + Time.deltaTime, _pc.InitPressTime + PlayerCtrl.MaxPressTime);
        }
        for (int i = 0; i < _skills.Count; i++)
        {
            _skillBtns[i].text = _skills[i].SkillId + (_pc.SkillComponent.InSkillCD(_skills[i].SkillId) ? " (cd)" : "");
        }
    }
}
