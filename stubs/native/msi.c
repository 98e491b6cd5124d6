/* Stand-in for the Windows Installer's msi.dll: the functions that the DTF assemblies call to read
 * a database, handed on to libmsi (msitools). Handles are indexes into a table of libmsi objects;
 * strings arrive and leave as UTF-16. */
#include <string.h>
#include <libmsi.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_FUNCTION_FAILED 1627
#define MAX_HANDLES 4096

static GObject *handles[MAX_HANDLES];

/* The Win32 code of each LibmsiResultError, in the enum's order. */
static const guint win32_codes[] = { 0, 5, 6, 8, 13, 14, 87, 110, 120, 234, 1168, 1246, 1608, 1615, 1616, 1627, 1628, 1629, 1804 };

static guint error_code(GError *error)
{
    guint code = ERROR_FUNCTION_FAILED;
    if (error && error->code >= 0 && error->code < (gint)G_N_ELEMENTS(win32_codes))
        code = win32_codes[error->code];
    g_clear_error(&error);
    return code;
}

static int new_handle(gpointer object)
{
    int i;
    for (i = 1; i < MAX_HANDLES; i++)
    {
        if (!handles[i])
        {
            handles[i] = object;
            return i;
        }
    }
    g_object_unref(object);
    return 0;
}

static gpointer get(int handle, GType type)
{
    if (handle <= 0 || handle >= MAX_HANDLES || !handles[handle] || !G_TYPE_CHECK_INSTANCE_TYPE(handles[handle], type))
        return NULL;
    return handles[handle];
}

static gchar *utf8(const gunichar2 *text)
{
    return text ? g_utf16_to_utf8(text, -1, NULL, NULL, NULL) : NULL;
}

/* Hands back a record, or the error as a Win32 code. */
static guint record_result(LibmsiRecord *record, GError *error, int *handle)
{
    *handle = 0;
    if (!record)
        return error_code(error);
    *handle = new_handle(record);
    return ERROR_SUCCESS;
}

guint MsiOpenDatabaseW(const gunichar2 *path, gintptr persist, int *database)
{
    GError *error = NULL;
    gchar *name = utf8(path);
    guint flags = persist == 0 ? LIBMSI_DB_FLAGS_READONLY : persist == 1 ? LIBMSI_DB_FLAGS_TRANSACT : persist >= 3 ? LIBMSI_DB_FLAGS_CREATE : 0;
    LibmsiDatabase *db = libmsi_database_new(name, flags, NULL, &error);
    g_free(name);
    *database = 0;
    if (!db)
        return error_code(error);
    *database = new_handle(db);
    return ERROR_SUCCESS;
}

guint MsiDatabaseOpenViewW(int database, const gunichar2 *query, int *view)
{
    GError *error = NULL;
    LibmsiDatabase *db = get(database, LIBMSI_TYPE_DATABASE);
    gchar *sql = utf8(query);
    LibmsiQuery *result;
    *view = 0;
    if (!db)
    {
        g_free(sql);
        return ERROR_INVALID_HANDLE;
    }
    result = libmsi_query_new(db, sql, &error);
    g_free(sql);
    if (!result)
        return error_code(error);
    *view = new_handle(result);
    return ERROR_SUCCESS;
}

guint MsiViewExecute(int view, int record)
{
    GError *error = NULL;
    LibmsiQuery *query = get(view, LIBMSI_TYPE_QUERY);
    if (!query)
        return ERROR_INVALID_HANDLE;
    return libmsi_query_execute(query, get(record, LIBMSI_TYPE_RECORD), &error) ? ERROR_SUCCESS : error_code(error);
}

guint MsiViewFetch(int view, int *record)
{
    GError *error = NULL;
    LibmsiQuery *query = get(view, LIBMSI_TYPE_QUERY);
    LibmsiRecord *row;
    *record = 0;
    if (!query)
        return ERROR_INVALID_HANDLE;
    row = libmsi_query_fetch(query, &error);
    if (!row && !error)
        return ERROR_NO_MORE_ITEMS;
    return record_result(row, error, record);
}

guint MsiViewGetColumnInfo(int view, guint info, int *record)
{
    GError *error = NULL;
    LibmsiQuery *query = get(view, LIBMSI_TYPE_QUERY);
    *record = 0;
    if (!query)
        return ERROR_INVALID_HANDLE;
    return record_result(libmsi_query_get_column_info(query, info, &error), error, record);
}

guint MsiDatabaseGetPrimaryKeysW(int database, const gunichar2 *table, int *record)
{
    GError *error = NULL;
    LibmsiDatabase *db = get(database, LIBMSI_TYPE_DATABASE);
    gchar *name = utf8(table);
    LibmsiRecord *keys = db ? libmsi_database_get_primary_keys(db, name, &error) : NULL;
    g_free(name);
    *record = 0;
    if (!db)
        return ERROR_INVALID_HANDLE;
    return record_result(keys, error, record);
}

/* MSICONDITION: 0 false, 1 true, 3 error. */
guint MsiDatabaseIsTablePersistentW(int database, const gunichar2 *table)
{
    GError *error = NULL;
    LibmsiDatabase *db = get(database, LIBMSI_TYPE_DATABASE);
    gchar *name = utf8(table);
    gboolean persistent = db ? libmsi_database_is_table_persistent(db, name, &error) : FALSE;
    g_free(name);
    if (!db || error)
    {
        g_clear_error(&error);
        return 3;
    }
    return persistent ? 1 : 0;
}

guint MsiRecordGetFieldCount(int record)
{
    LibmsiRecord *rec = get(record, LIBMSI_TYPE_RECORD);
    return rec ? libmsi_record_get_field_count(rec) : (guint)-1;
}

/* Copies the field as UTF-16 into the buffer; on a short buffer gives the length needed. */
guint MsiRecordGetStringW(int record, guint field, gunichar2 *buffer, guint *length)
{
    LibmsiRecord *rec = get(record, LIBMSI_TYPE_RECORD);
    gchar *value;
    gunichar2 *text;
    glong count = 0;
    guint result = ERROR_SUCCESS;
    if (!rec)
        return ERROR_INVALID_HANDLE;
    value = libmsi_record_get_string(rec, field);
    text = g_utf8_to_utf16(value ? value : "", -1, NULL, &count, NULL);
    if (buffer && length && (glong)*length > count)
        memcpy(buffer, text, (count + 1) * sizeof(gunichar2));
    else if (buffer)
        result = ERROR_MORE_DATA;
    if (length)
        *length = count;
    g_free(text);
    g_free(value);
    return result;
}

guint MsiCloseHandle(int handle)
{
    if (handle <= 0 || handle >= MAX_HANDLES || !handles[handle])
        return ERROR_INVALID_HANDLE;
    g_object_unref(handles[handle]);
    handles[handle] = NULL;
    return ERROR_SUCCESS;
}
