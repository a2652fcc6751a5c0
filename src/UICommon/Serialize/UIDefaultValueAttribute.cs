/*
 * Supplies default values through the standard DefaultValueAttribute, including Unity struct
 * values that cannot be written as attribute arguments. The type-based constructor checks the type
 * and stores up to four floats, and the Value getter builds a new struct from them on every read.
 * Every other constructor passes its value straight to the base attribute, which then answers
 * Value.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace UICommon.Serialize
{
    public class UIDefaultValueAttribute : DefaultValueAttribute
    {
        private readonly bool _isNotDefaultValueAttribute;
        private readonly Type _valueType;
        private readonly float _x;
        private readonly float _y;
        private readonly float _z;
        private readonly float _w;

        /// <summary>
        /// The w parameter defaults to 1, so an identity Quaternion (0,0,0,1) or an opaque Color
        /// needs no fourth argument. For example, typeof(Color), 1f, 0f, 0f gives Color(1,0,0,1).
        /// </summary>
        public UIDefaultValueAttribute(Type valueType, float x = 0f, float y = 0f, float z = 0f, float w = 1f) : base(valueType)
        {
            if (valueType == null)
                throw new System.ArgumentNullException();

            // Any type other than these four is rejected here, so Value only ever sees one of
            // them.
            if (valueType != typeof(Vector2) &&
                valueType != typeof(Vector3) && 
                valueType != typeof(Quaternion) &&
                valueType != typeof(Color))
                throw new System.NotSupportedException(valueType.ToString());

            // The flag stays false for every other constructor, so those instances fall through to
            // base.Value.
            _isNotDefaultValueAttribute = true;

            _valueType = valueType;
            _x = x;
            _y = y;
            _z = z;
            _w = w;
        }

        public UIDefaultValueAttribute(char value) : base(value)
        {
        }

        public UIDefaultValueAttribute(byte value) : base(value)
        {
        }

        public UIDefaultValueAttribute(short value) : base(value)
        {
        }

        public UIDefaultValueAttribute(int value) : base(value)
        {
        }

        public UIDefaultValueAttribute(long value) : base(value)
        {
        }

        public UIDefaultValueAttribute(float value) : base(value)
        {
        }

        public UIDefaultValueAttribute(double value) : base(value)
        {
        }

        public UIDefaultValueAttribute(bool value) : base(value)
        {
        }

        public UIDefaultValueAttribute(string value) : base(value)
        {
        }

        public UIDefaultValueAttribute(object value) : base(value)
        {
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool IsDefaultAttribute()
        {
            return base.IsDefaultAttribute();
        }

        public override object Value
        {
            get
            {
                // Plain constants come from the base attribute unchanged.
                if (!_isNotDefaultValueAttribute) return base.Value;

                // Vector2 uses only x and y, and Vector3 uses x, y and z; the unused floats are
                // ignored.
                if (_valueType == typeof(Vector2)) return new Vector2(_x, _y);

                if (_valueType == typeof(Vector3)) return new Vector3(_x, _y, _z);

                if (_valueType == typeof(Quaternion)) return new Quaternion(_x, _y, _z, _w);

                if (_valueType == typeof(Color)) return new Color(_x, _y, _z, _w);

                throw new NotSupportedException(_valueType.ToString());
            }
        }

        public override bool Match(object obj)
        {
            return base.Match(obj);
        }

        public override object TypeId => base.Value;

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
