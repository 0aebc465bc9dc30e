/*
 * Simulates a spinning element's force, angle and volume. addPower pushes force, clamped to ±0.1,
 * and raises the volume. getRoation advances the angle once per call, bleeds force toward zero by
 * the friction values and sets isOn. reset clears motion but leaves volume and settings.
 */
using System;

namespace StoryData
{
    public class PowerData
    {
        public enum direction { ClockWise, Counter };
        public enum color { Green, Purple, Orange, Blue, Black, None};
        public int instanceId = 1;
        public int order = 1;
        public color colorType = color.None;

        public float clockwiseFrictionA = 1.0f;
        public float clockwisePhaseA = 1.0f;
        public float counterFrictionA = 1.0f;
        public float counterPhaseA = 1.0f;

        public float onRate = 1.0f;

        public float goalForceMin = 0.05f;

        public string headerText = "";

        public int nextStoryId = -1;

        public int videoIdTransitionA = -1;
        public int videoIdTransitionB = -1;

        public bool isOn = false;
        public float currentVolume = -64;

        float currentForce = 0.0f;
        float currentDirection = 0.0f;
        float currentRotation = 1;

        public void addPower(direction d, float force)
        {
            currentVolume += 1;
            // Volume climbs 1 per call and is capped at -10, so from -64 it takes 54 calls to
            // reach the cap.
            if (currentVolume > -10) 
                currentVolume = -10;
            currentForce += force;
            currentRotation += currentForce;

            // The angle has already moved by the unclamped force. For example, 0.08 plus 0.05
            // moves it by 0.13, then force is clamped to 0.1 and volume drops back to -64.
            if (currentForce > 0.1f)
            {
                currentForce = 0.1f;
                currentVolume = -64;
            }
            else if(currentForce < -0.1f)
            {
                currentForce = -0.1f;
                currentVolume = -64;
            }
        }

        public float getRoation()
        {
            isOn = false;
            // isOn is judged on the force before this call's friction is applied.
            if (Math.Abs(currentForce) > goalForceMin)
                isOn = true;

            currentRotation += currentForce;
                 

            if (currentForce > 0.0)
            {
                // With the default friction of 1.0, any force within the ±0.1 clamp reaches 0 in a
                // single call.
                currentForce -= clockwiseFrictionA;
                if (currentForce < 0.0f)
                    currentForce = 0.0f;
            }
            else if (currentForce < 0.0)
            {
                currentForce += counterFrictionA;
                if (currentForce > 0.0f)
                    currentForce = 0.0f;
            }

            // Only the upper bound wraps, by one 2π per call. A negative angle is returned
            // unchanged.
            if (currentRotation > Math.PI * 2)
                currentRotation -= (float)(Math.PI * 2);

            return currentRotation;
        }

        public bool isItSpinning()
        {
            // Any force at least 0.0001 away from zero counts as spinning, whatever its sign.
            if (currentForce >= 0.0001f | currentForce <= -0.0001f )
                return true;
            else 
                return false;

        }


        public void reset()
        {
            isOn = false;
            currentForce = 0;
            currentDirection = 0;
            currentRotation = 1;
        }
    }
}
