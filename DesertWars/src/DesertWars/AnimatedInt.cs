/*
 * A Text that counts its displayed integer toward TargetValue each frame, at separate up and down
 * speeds, then pulses its scale on arrival.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
	public class AnimatedInt : Text
	{
		[SerializeField]
		private Text _text;

		[SerializeField]
		private int _speed;

		[SerializeField]
		private int _downSpeed;

		[SerializeField]
		private bool _instantReset;

		private int _currentValue;

		private int _targetValue;

		public int TargetValue
		{
			get
			{
				return this._targetValue;
			}
			set
			{
				this._targetValue = value;
			}
		}

		private void Update()
		{
			// The text is parsed every frame, so it must always hold an integer.
			if (int.Parse(this.text) != this._targetValue)
			{
				if (this._currentValue < this._targetValue)
				{
					// The step is truncated to int but is at least 1: speed 100 at deltaTime 0.016
					// adds 1, since 1.6 becomes 1, and speed 50 (0.8) adds 1 as well.
					this._currentValue += Mathf.Max(1, (int)(this._speed * Time.deltaTime));
					if (this._currentValue >= this._targetValue)
					{
						this._currentValue = this._targetValue;
						this.AnimValueReached();
					}
				}
				else
				{
					// With instant reset, a lower target shows at once and skips the pulse.
					if (this._instantReset)
					{
						this._currentValue = this._targetValue;
						this.text = string.Format("{0}", this._currentValue);
						return;
					}
					this._currentValue -= Mathf.Max(1, (int)(this._downSpeed * Time.deltaTime));
					if (this._currentValue <= this._targetValue)
					{
						this._currentValue = this._targetValue;
						this.AnimValueReached();
					}
				}
				this.text = string.Format("{0}", this._currentValue);
			}
		}

		private void AnimValueReached()
		{
			// Grows to 1.1 over 0.15 s, then shrinks back over 0.15 s.
			base.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.15f).OnComplete(delegate()
			{
				base.transform.DOScale(Vector3.one, 0.15f);
			});
		}
	}
}
