/* Stand-in for the device's native library DeviceInternalFunctions (the PID blocks that 021's
   Native class imports). A plain PID step computed from the arguments:
   parameters[0..4] point to floats Kp, Ti (s), Td (s), output low limit, output high limit;
   instanceMemory holds the block's state between calls (PidState below); cTime is the cycle in ms.
   SimulatePid returns the limited output; SimulatePidValve returns the valve's move for this cycle
   (the velocity form of the same law), limited to +/- the high limit. */
#include <stdint.h>

typedef struct {
    float integral;
    float previousError;
    float previousPreviousError;
} PidState;

static float limit(float value, float low, float high) {
    return value < low ? low : (value > high ? high : value);
}

static void reset(PidState *state, float error) {
    state->integral = 0.0f;
    state->previousError = error;
    state->previousPreviousError = error;
}

float SimulatePid(void *instanceMemory, void **parameters, float pv, float sp, uint8_t enablePid,
                  uint8_t firstRun, uint32_t cTime) {
    PidState *state = (PidState *) instanceMemory;
    float kp = *(float *) parameters[0], ti = *(float *) parameters[1], td = *(float *) parameters[2];
    float low = *(float *) parameters[3], high = *(float *) parameters[4];
    float error = sp - pv, dt = cTime / 1000.0f, output;
    if (firstRun || !enablePid) {
        reset(state, error);
        if (!enablePid)
            return low;
    }
    if (ti > 0.0f)
        state->integral += error * dt / ti;
    output = kp * (error + state->integral + (dt > 0.0f ? td * (error - state->previousError) / dt : 0.0f));
    state->previousError = error;
    return limit(output, low, high);
}

float SimulatePidValve(void *instanceMemory, void **parameters, float pv, float sp, uint8_t enablePid,
                       uint8_t firstRun, uint32_t cTime) {
    PidState *state = (PidState *) instanceMemory;
    float kp = *(float *) parameters[0], ti = *(float *) parameters[1], td = *(float *) parameters[2];
    float high = *(float *) parameters[4];
    float error = sp - pv, dt = cTime / 1000.0f, move;
    if (firstRun || !enablePid) {
        reset(state, error);
        if (!enablePid)
            return 0.0f;
    }
    move = kp * (error - state->previousError + (ti > 0.0f ? error * dt / ti : 0.0f)
                 + (dt > 0.0f ? td * (error - 2.0f * state->previousError + state->previousPreviousError) / dt : 0.0f));
    state->previousPreviousError = state->previousError;
    state->previousError = error;
    return limit(move, -high, high);
}
