/*
 * Stand-in for the certificate import component, SydeVanCi.dll (built as libSydeVanCi.so for Mono).
 * It is not that component and checks no certificate: it opens an existing folder as its database
 * and imports by copying the files of the folder it is given into a sub-folder of the database per
 * kind (Certificates, MasterLists, RevocationLists). It answers false for a folder that does not
 * exist, or when no database is open. Only the exports RaltaLor's CertificateManagementDllMethods
 * calls are here.
 */
#include <dirent.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;

static char database[4096];

static BOOL is_folder(const char *path)
{
    struct stat status;
    return path && stat(path, &status) == 0 && S_ISDIR(status.st_mode);
}

static BOOL copy_file(const char *from, const char *to)
{
    char buffer[8192];
    size_t count;
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    BOOL copied = out != NULL;
    while (copied && (count = fread(buffer, 1, sizeof buffer, in)) > 0) copied = fwrite(buffer, 1, count, out) == count;
    if (in) fclose(in);
    if (out) fclose(out);
    return copied;
}

static BOOL import(const char *folder, const char *kind)
{
    char target[4096], from[8192], to[8192];
    struct dirent *entry;
    struct stat status;
    DIR *directory;
    BOOL imported = 1;
    if (!database[0] || !is_folder(folder) || !(directory = opendir(folder))) return 0;
    snprintf(target, sizeof target, "%s/%s", database, kind);
    mkdir(target, 0755);
    while ((entry = readdir(directory)) != NULL) {
        snprintf(from, sizeof from, "%s/%s", folder, entry->d_name);
        if (stat(from, &status) != 0 || !S_ISREG(status.st_mode)) continue;
        snprintf(to, sizeof to, "%s/%s", target, entry->d_name);
        imported = copy_file(from, to) && imported;
    }
    closedir(directory);
    return imported;
}

EXPORT void initialiseCertificateImport(void) { database[0] = 0; }
EXPORT void certificateImportRelease(void) { database[0] = 0; }

EXPORT BOOL openCertificateDatabase(const char *folder)
{
    database[0] = 0;
    if (!is_folder(folder)) return 0;
    snprintf(database, sizeof database, "%s", folder);
    return 1;
}

EXPORT BOOL importCertificates(const char *folder) { return import(folder, "Certificates"); }
EXPORT BOOL importMasterList(const char *folder) { return import(folder, "MasterLists"); }
EXPORT BOOL importRevocationList(const char *folder) { return import(folder, "RevocationLists"); }
