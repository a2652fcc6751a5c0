/*
 * Keeps nine input fields in sync with a target object's local position, rotation and scale, in
 * both directions. Start adds a TransformPropertyDetector to the target, fills the fields and then
 * attaches the edit listeners. Detector events rewrite the fields with those listeners detached,
 * so the new text is not written back to the transform. Edits re-read all three fields of a row
 * and assign the whole vector. OnDestroy removes the detector again.
 */
using Autofac;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common;
using Common.Common;


namespace Common._evbevelControl
{
    public class UTransformInspector:MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Start runs; Start dereferences it at once.
        /// </summary>
        public GameObject Target;
        private TransformPropertyDetector _detector;
        private InputField pX;
        private InputField pY;
        private InputField pZ;
        private InputField rX;
        private InputField rY;
        private InputField rZ;
        private InputField sX;
        private InputField sY;
        private InputField sZ;
        #region Unity事件
        /// <summary>
        /// 数值初始化
        /// </summary>
        void Start()
        {
            // A new detector is added to the target here and destroyed in OnDestroy.
            _detector = Target.AddComponent<TransformPropertyDetector>();
            _detector.Target = Target;
            pX=GetPositionX();
            pY=GetPositionY();
            pZ=GetPositionZ();

            rX = GetRotationX();
            rY = GetRotationY();
            rZ = GetRotationZ();

            sX = GetScaleX();
            sY = GetScaleY();
            sZ = GetScaleZ();

            // Fields are filled before RegisterValueChanged, so these initial texts do not trigger
            // writes to the transform.
            UpdatePosition(_detector.TargetTransform.localPosition);
            UpdateRotation(_detector.TargetTransform.localEulerAngles);
            UpdateScale(_detector.TargetTransform.localScale);

            // Setting InputField.text raises onValueChanged. Detaching first keeps the formatted
            // text from being parsed and written back to the transform.
            _detector.PositionChangedEvent += v =>
                {
                    DeRegisterValueChanged();
                    UpdatePosition(v);
                    RegisterValueChanged();
                };
            _detector.RotationChangedEvent += v =>
            {
                DeRegisterValueChanged();
                UpdateRotation(v);
                RegisterValueChanged();
            };
            _detector.ScaleChangedEvent += v =>
            {
                DeRegisterValueChanged();
                UpdateScale(v);
                RegisterValueChanged();
            };
            // Register and DeRegister must stay paired. A second AddListener without a removal
            // would run each handler twice per edit.
            RegisterValueChanged();
        }

        #region 视图数据更新
        /// <summary>
        /// 更新缩放
        /// </summary>
        private void UpdateScale(Vector3 v)
        {
            sX.text = DecimalToString(v.x);
            sY.text = DecimalToString(v.y);
            sZ.text = DecimalToString(v.z);
        }

        /// <summary>
        /// 更新角度
        /// </summary>
        private void UpdateRotation(Vector3 v)
        {
            rX.text = DecimalToString(v.x);
            rY.text = DecimalToString(v.y);
            rZ.text = DecimalToString(v.z);

        }

        /// <summary>
        /// 更新位置
        /// </summary>
        private void UpdatePosition(Vector3 v)
        {
            pX.text = DecimalToString(v.x);
            pY.text = DecimalToString(v.y);
            pZ.text = DecimalToString(v.z);
        }

        private void RegisterValueChanged()
        {
            pX.onValueChanged.AddListener(OnPositionChanged);
            pY.onValueChanged.AddListener(OnPositionChanged);
            pZ.onValueChanged.AddListener(OnPositionChanged);

            rX.onValueChanged.AddListener(OnRotationChanged);
            rY.onValueChanged.AddListener(OnRotationChanged);
            rZ.onValueChanged.AddListener(OnRotationChanged);

            sX.onValueChanged.AddListener(OnScaleChanged);
            sY.onValueChanged.AddListener(OnScaleChanged);
            sZ.onValueChanged.AddListener(OnScaleChanged);
        }

        private void DeRegisterValueChanged()
        {
            pX.onValueChanged.RemoveListener(OnPositionChanged);
            pY.onValueChanged.RemoveListener(OnPositionChanged);
            pZ.onValueChanged.RemoveListener(OnPositionChanged);

            rX.onValueChanged.RemoveListener(OnRotationChanged);
            rY.onValueChanged.RemoveListener(OnRotationChanged);
            rZ.onValueChanged.RemoveListener(OnRotationChanged);

            sX.onValueChanged.RemoveListener(OnScaleChanged);
            sY.onValueChanged.RemoveListener(OnScaleChanged);
            sZ.onValueChanged.RemoveListener(OnScaleChanged);
        }
        #endregion

        #region ValueChanged
        private void OnPositionChanged(string value)
        {
            // The string argument is ignored. Editing any one field rebuilds the full vector from
            // all three texts, so typing in pY also reapplies x and z as they are displayed.
            var x = Tools.ToFloat(pX.text);
            var y= Tools.ToFloat (pY.text);
            var z = Tools.ToFloat(pZ.text);
            _detector.TargetTransform.localPosition =new Vector3( x, y, z);
        }

        private void OnRotationChanged(String value)
        {
            var x = Tools.ToFloat(rX.text);
            var y = Tools.ToFloat(rY.text);
            var z = Tools.ToFloat(rZ.text);
            // Assigns Euler angles in the target's local space.
            _detector.TargetTransform.localEulerAngles = new Vector3(x, y, z);
        }

        private void OnScaleChanged(String value)
        {
            var x = Tools.ToFloat(sX.text);
            var y = Tools.ToFloat(sY.text);
            var z = Tools.ToFloat(sZ.text);
            _detector.TargetTransform.localScale = new Vector3(x, y, z);
        }
        #endregion

        void OnDestroy()
        {
            // Removes only the detector this inspector added; the target itself stays.
            Destroy(_detector);
        }
        #endregion

        #region 获取检视视图组件
        /// <summary>
        /// Paths are relative to this inspector's own transform.
        /// </summary>
        private InputField GetPositionX()
        {
            return this.transform.Find("Position/Horizontal/X").GetComponentInChildren<InputField>();
        }
        private InputField GetPositionY()
        {
            return this.transform.Find("Position/Horizontal/Y").GetComponentInChildren<InputField>();
        }

        private InputField GetPositionZ()
        {
            return this.transform.Find("Position/Horizontal/Z").GetComponentInChildren<InputField>();
        }


        private InputField GetRotationX()
        {
            return this.transform.Find("Rotation/Horizontal/X").GetComponentInChildren<InputField>();
        }
        private InputField GetRotationY()
        {
            return this.transform.Find("Rotation/Horizontal/Y").GetComponentInChildren<InputField>();
        }

        private InputField GetRotationZ()
        {
            return this.transform.Find("Rotation/Horizontal/Z").GetComponentInChildren<InputField>();
        }


        private InputField GetScaleX()
        {
            return this.transform.Find("Scale/Horizontal/X").GetComponentInChildren<InputField>();
        }
        private InputField GetScaleY()
        {
            return this.transform.Find("Scale/Horizontal/Y").GetComponentInChildren<InputField>();
        }

        private InputField GetScaleZ()
        {
            return this.transform.Find("Scale/Horizontal/Z").GetComponentInChildren<InputField>();
        }
        #endregion
        /// <summary>
        /// Every field is formatted with Tools.DefaultStringFormat, and edits are parsed back with
        /// Tools.ToFloat.
        /// </summary>
        private static string DecimalToString(float f)
        {
            return Tools.ToString(f, Tools.DefaultStringFormat);
        }
    }
}
