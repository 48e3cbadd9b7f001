/*
 * Part of the device driver stand-ins: MRZ decoding by field position and check digits (mrz.h).
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include "mrz.h"

int mrz_read(mrz_document *document, const char *path)
{
    char line[256];
    FILE *file = path ? fopen(path, "r") : NULL;
    memset(document->lines, 0, sizeof document->lines);
    document->line_count = 0;
    if (!file) return 0;
    while (document->line_count < 3 && fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0]) snprintf(document->lines[document->line_count++], sizeof document->lines[0], "%s", line);
    }
    fclose(file);
    return document->line_count;
}

static int check_value(char c)
{
    if (isdigit((unsigned char)c)) return c - '0';
    if (isupper((unsigned char)c)) return c - 'A' + 10;
    return 0;
}

static char check_digit(const char *text, int length)
{
    static const int weight[3] = { 7, 3, 1 };
    int sum = 0;
    for (int i = 0; i < length; i++) sum += check_value(text[i]) * weight[i % 3];
    return (char)('0' + sum % 10);
}

static int check_fails(const char *text, int length, char expected)
{
    return check_digit(text, length) != (expected == '<' ? '0' : expected);
}

/* Copies a field, '<' fillers becoming spaces, without surrounding spaces. */
static void copy_field(char *target, const char *source, int length)
{
    int start = 0, end = length;
    char part[96];
    memcpy(part, source, length);
    for (int i = 0; i < length; i++) if (part[i] == '<') part[i] = ' ';
    while (start < end && part[start] == ' ') start++;
    while (end > start && part[end - 1] == ' ') end--;
    memcpy(target, part + start, end - start);
    target[end - start] = 0;
}

/* Names: the primary identifier up to "<<", the secondary identifiers after it. */
static void copy_names(mrz_document *document, const char *names, int length)
{
    const char *separator = strstr(names, "<<");
    int last = separator && separator - names < length ? (int)(separator - names) : length;
    copy_field(document->field[F_LAST], names, last);
    if (last < length) copy_field(document->field[F_FIRST], names + last + 2, length - last - 2);
    else document->field[F_FIRST][0] = 0;
}

static void set_check(mrz_document *document, int index, char digit)
{
    document->check[index][0] = digit;
    document->check[index][1] = 0;
}

/* Passport (two lines of 44) or ID card (three lines of 30); anything else is a bad decode. */
int mrz_decode(mrz_document *document)
{
    const char *one = document->lines[0], *two = document->lines[1], *three = document->lines[2];
    char composite[64];
    memset(document->field, 0, sizeof document->field);
    memset(document->check, 0, sizeof document->check);
    document->failure = 0;

    if (document->line_count == 2 && strlen(one) == 44 && strlen(two) == 44) {
        copy_field(document->field[F_TYPE], one, 2);
        copy_field(document->field[F_ISSUER], one + 2, 3);
        copy_names(document, one + 5, 39);
        copy_field(document->field[F_NUMBER], two, 9);
        copy_field(document->field[F_NATIONALITY], two + 10, 3);
        memcpy(document->field[F_DOB], two + 13, 6);
        copy_field(document->field[F_GENDER], two + 20, 1);
        memcpy(document->field[F_EXPIRY], two + 21, 6);
        copy_field(document->field[F_OPTIONAL1], two + 28, 14);
        set_check(document, C_NUMBER, two[9]);
        set_check(document, C_DOB, two[19]);
        set_check(document, C_EXPIRY, two[27]);
        set_check(document, C_OPTIONAL, two[42]);
        set_check(document, C_COMPOSITE, two[43]);
        if (check_fails(two, 9, two[9])) document->failure |= 0x1;
        if (check_fails(two + 13, 6, two[19])) document->failure |= 0x2;
        if (check_fails(two + 21, 6, two[27])) document->failure |= 0x4;
        if (check_fails(two + 28, 14, two[42])) document->failure |= 0x10;
        memcpy(composite, two, 10);
        memcpy(composite + 10, two + 13, 7);
        memcpy(composite + 17, two + 21, 22);
        if (check_fails(composite, 39, two[43])) document->failure |= 0x8;
        return 1;
    }
    if (document->line_count == 3 && strlen(one) == 30 && strlen(two) == 30 && strlen(three) == 30) {
        copy_field(document->field[F_TYPE], one, 2);
        copy_field(document->field[F_ISSUER], one + 2, 3);
        copy_field(document->field[F_NUMBER], one + 5, 9);
        copy_field(document->field[F_OPTIONAL1], one + 15, 15);
        memcpy(document->field[F_DOB], two, 6);
        copy_field(document->field[F_GENDER], two + 7, 1);
        memcpy(document->field[F_EXPIRY], two + 8, 6);
        copy_field(document->field[F_NATIONALITY], two + 15, 3);
        copy_field(document->field[F_OPTIONAL2], two + 18, 11);
        copy_names(document, three, 30);
        set_check(document, C_NUMBER, one[14]);
        set_check(document, C_DOB, two[6]);
        set_check(document, C_EXPIRY, two[14]);
        set_check(document, C_COMPOSITE, two[29]);
        if (check_fails(one + 5, 9, one[14])) document->failure |= 0x1;
        if (check_fails(two, 6, two[6])) document->failure |= 0x2;
        if (check_fails(two + 8, 6, two[14])) document->failure |= 0x4;
        memcpy(composite, one + 5, 25);
        memcpy(composite + 25, two, 7);
        memcpy(composite + 32, two + 8, 7);
        memcpy(composite + 39, two + 18, 11);
        if (check_fails(composite, 50, two[29])) document->failure |= 0x8;
        return 1;
    }
    return 0;
}
