/* Stand-in for the device library's GetVisualizationSize, which 009's Native class imports: the bytes a
   built symbol visualization takes in the device's memory. Its layout: an 8-byte header (the two areas'
   lengths), the visualization area and the constants area, each padded to 4 bytes. Negative lengths or
   missing data give -1. */
#include <stdint.h>

static int32_t padded(int32_t length) {
    return (length + 3) / 4 * 4;
}

int32_t GetVisualizationSize(const uint8_t *visualizationData, int32_t visualizationLength,
                             const uint8_t *constantData, int32_t constantLength) {
    if (visualizationLength < 0 || constantLength < 0
        || (visualizationLength > 0 && !visualizationData) || (constantLength > 0 && !constantData)) {
        return -1;
    }
    return 8 + padded(visualizationLength) + padded(constantLength);
}
