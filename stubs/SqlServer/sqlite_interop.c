/* Stand-in for SQLite.Interop.dll, the native part of System.Data.SQLite 1.0.115.5, which that
 * package ships for linux-x64 alone. Built on other machines (linux-arm64 here) against the
 * system's libsqlite3: every symbol that the managed assembly imports and a plain SQLite function
 * stands behind is a one-instruction jump to that function; the *_interop and interop_* helpers are
 * written over SQLite's public API from their managed declarations. Left out, as the library's
 * paths never call them: the helpers that reach into SQLite's internals (cursors, collations,
 * index info), the virtual-table module ones, and the functions libsqlite3 lacks (key, rekey,
 * win32_*). */
#include <string.h>
#include <sqlite3.h>

#if defined(__aarch64__)
#define FORWARD(symbol, target) __asm__(".pushsection .text\n.globl " #symbol "\n.type " #symbol ",%function\n" #symbol ":\n\tb " #target "\n.popsection\n");
#elif defined(__x86_64__)
#define FORWARD(symbol, target) __asm__(".pushsection .text\n.globl " #symbol "\n.type " #symbol ",@function\n" #symbol ":\n\tjmp " #target "@PLT\n.popsection\n");
#else
#error "FORWARD is written for aarch64 and x86-64"
#endif

/* Plain SQLite functions, and the helpers whose declaration is that of a SQLite function. */
FORWARD(SI1c7a7970970b9619, sqlite3_mprintf)
FORWARD(SIa3f7b31190ce0815, sqlite3_column_double)
FORWARD(SI863e1ae0679961f5, sqlite3_value_double)
FORWARD(SI12a7c0808f3f99f2, sqlite3_aggregate_count)
FORWARD(SI9cb7692f61998485, sqlite3_backup_pagecount)
FORWARD(SIa2a6050a8dbd3b7a, sqlite3_backup_remaining)
FORWARD(SI31a566678d8c54ab, sqlite3_bind_parameter_count)
FORWARD(SIb3f045f05d2d1b0e, sqlite3_bind_parameter_index)
FORWARD(SIc28b5d2d1f102994, sqlite3_blob_bytes)
FORWARD(SIf216ef3874529d42, sqlite3_changes)
FORWARD(SId99ac2a61d035e11, sqlite3_column_bytes)
FORWARD(SI989b754accd7cddf, sqlite3_column_bytes16)
FORWARD(SIf8ee6276be88ce12, sqlite3_column_count)
FORWARD(SIbff6307869d58daf, sqlite3_column_int)
FORWARD(SIa26b8e5116b7d93b, sqlite3_compileoption_used)
FORWARD(SI989b06a5a9b937fe, sqlite3_db_readonly)
FORWARD(SI3d45b939740dff51, sqlite3_get_autocommit)
FORWARD(SI00b5de0dbe05adc8, sqlite3_libversion_number)
FORWARD(SI0e7c9abcb195c68c, sqlite3_limit)
FORWARD(SI6d14611bb8b2c8bc, sqlite3_release_memory)
FORWARD(SIb4089165600bb7f5, sqlite3_stmt_readonly)
FORWARD(SIea8388f7613ed158, sqlite3_value_bytes)
FORWARD(SIe7632ce587b97772, sqlite3_value_bytes16)
FORWARD(SIf356c1132676af25, sqlite3_value_int)
FORWARD(SIef12447577961bdf, sqlite3session_enable)
FORWARD(SI3efc17e9bbe52434, sqlite3session_indirect)
FORWARD(SI75fe921d50a95fe0, sqlite3session_isempty)
FORWARD(SIf8364af380546f2d, sqlite3_column_int64)
FORWARD(SI3f596ca698b243fc, sqlite3_last_insert_rowid)
FORWARD(SI919f742193b92a4b, sqlite3_memory_highwater)
FORWARD(SIc001296960f3e921, sqlite3_memory_used)
FORWARD(SIe57aa77c8884d3f9, sqlite3_value_int64)
FORWARD(SI7164645d0504ae24, sqlite3session_memory_used)
FORWARD(SI79f6c64948ab63d2, sqlite3_aggregate_context)
FORWARD(SI83d1cf4976f57337, sqlite3_backup_init)
FORWARD(SIbc9b0b73a965892b, sqlite3_column_blob)
FORWARD(SIfd52d1389825aac4, sqlite3_commit_hook)
FORWARD(SIc3b0ae4f7a27b7a8, sqlite3_compileoption_get)
FORWARD(SI61a330d2e855b61b, sqlite3_db_filename)
FORWARD(SI7f41c842e0d89557, sqlite3_db_handle)
FORWARD(SIdfd4d81e1791b463, sqlite3_errstr)
FORWARD(SI32b0162a49ae8729, sqlite3_libversion)
FORWARD(SIf8a71e249d9c661f, sqlite3_malloc)
FORWARD(SI6e539204336d5b4b, sqlite3_malloc64)
FORWARD(SIae9562605f0b7c06, sqlite3_next_stmt)
FORWARD(SI19b2677a019ab7ab, sqlite3_realloc)
FORWARD(SI4bf5a93645714882, sqlite3_realloc64)
FORWARD(SIea4313bfab0cfe57, sqlite3_rollback_hook)
FORWARD(SI2c7820fd77bf7594, sqlite3_set_authorizer)
FORWARD(SI609efcf96ea8408a, sqlite3_sourceid)
FORWARD(SI824276b89178ecbe, sqlite3_trace)
FORWARD(SI3f8b1cdb4dc92eff, sqlite3_trace_v2)
FORWARD(SI546abd8b90c0f48d, sqlite3_update_hook)
FORWARD(SI4abff63f9a080046, sqlite3_value_blob)
FORWARD(SI8a3a9f59ab5f24ee, sqlite3_msize)
FORWARD(SI8d676d5954c732bc, sqlite3_backup_step)
FORWARD(SId6deafdcc0c75049, sqlite3_bind_blob)
FORWARD(SI5b7374ef2d63d8eb, sqlite3_bind_double)
FORWARD(SIde347320a2d725fa, sqlite3_bind_int)
FORWARD(SI46481015c7f49c68, sqlite3_bind_int64)
FORWARD(SIa618e7f1e95b5c32, sqlite3_bind_null)
FORWARD(SI2bc16556d60ccfcd, sqlite3_bind_text)
FORWARD(SI462a496f3247faf2, sqlite3_bind_text16)
FORWARD(SI00f2097672333949, sqlite3_blob_close)
FORWARD(SI327cfc7a6b1fd1fb, sqlite3_blob_open)
FORWARD(SIe25e8f29ef2a78eb, sqlite3_blob_read)
FORWARD(SI1ae480d1861ed022, sqlite3_blob_reopen)
FORWARD(SI674c3bc07fc17979, sqlite3_blob_write)
FORWARD(SI8e33e5864c547f3f, sqlite3_busy_timeout)
FORWARD(SIa3401e98cbad673e, sqlite3_clear_bindings)
FORWARD(SIa069da76968b7553, sqlite3_config)
FORWARD(SIf86df75514f4442f, sqlite3_create_collation)
FORWARD(SIf4199c70bfb81a15, sqlite3_db_config)
FORWARD(SIe68a75d48671c8a5, sqlite3_db_release_memory)
FORWARD(SI066df4a47deb7b95, sqlite3_db_status)
FORWARD(SIfdb97bb7d9d0d622, sqlite3_declare_vtab)
FORWARD(SI87a11c29fe1dc17b, sqlite3_enable_load_extension)
FORWARD(SI768767362ea03a94, sqlite3_enable_shared_cache)
FORWARD(SI45d842f2d2322061, sqlite3_errcode)
FORWARD(SIdba35b6dcb77d463, sqlite3_exec)
FORWARD(SI03ee1370ff2172fd, sqlite3_extended_errcode)
FORWARD(SI07646c0ac405baf1, sqlite3_extended_result_codes)
FORWARD(SIb6d52d8cb2f1045a, sqlite3_file_control)
FORWARD(SIdc2e4e1ccfa9a043, sqlite3_load_extension)
FORWARD(SI70e4ec628dd7e188, sqlite3_overload_function)
FORWARD(SIa62692883d0c456a, sqlite3_shutdown)
FORWARD(SI9c6d7cd7b7d38055, sqlite3_step)
FORWARD(SI979d7afd84d6f0ca, sqlite3changegroup_add)
FORWARD(SI150953dc62f0a879, sqlite3changegroup_add_strm)
FORWARD(SI5c7fb49466251e7d, sqlite3changegroup_new)
FORWARD(SIc26100c97b176329, sqlite3changegroup_output)
FORWARD(SI50a9b553ac0b2e2a, sqlite3changegroup_output_strm)
FORWARD(SIcc134e65c80c0c61, sqlite3changeset_apply)
FORWARD(SIf8b1716e85b0e192, sqlite3changeset_apply_strm)
FORWARD(SI9662fa92cee70cf1, sqlite3changeset_concat)
FORWARD(SIec91f505db92f298, sqlite3changeset_concat_strm)
FORWARD(SI568a7d0a1f4d0ff4, sqlite3changeset_conflict)
FORWARD(SIf71b64d343ddea8b, sqlite3changeset_finalize)
FORWARD(SI5b2b3e8bff031a75, sqlite3changeset_fk_conflicts)
FORWARD(SI6cfa851319f410c1, sqlite3changeset_invert)
FORWARD(SI3d527d6e902c8427, sqlite3changeset_invert_strm)
FORWARD(SI52058dea2268cd04, sqlite3changeset_new)
FORWARD(SI783104ea11038afc, sqlite3changeset_next)
FORWARD(SIf21356bf3fa1a8ef, sqlite3changeset_old)
FORWARD(SI588da80b6a264802, sqlite3changeset_op)
FORWARD(SI9517b76a4f0b657e, sqlite3changeset_pk)
FORWARD(SI1bc1bc471c8cd143, sqlite3changeset_start)
FORWARD(SI2b5f6f3d24eb7ba3, sqlite3changeset_start_strm)
FORWARD(SI8162bd921f89d839, sqlite3changeset_start_v2)
FORWARD(SI2409c7e1eb500ce9, sqlite3changeset_start_v2_strm)
FORWARD(SI72621cc08869a205, sqlite3session_attach)
FORWARD(SIe6405dfd7b63ead9, sqlite3session_changeset)
FORWARD(SI88974d2e6bd51eff, sqlite3session_changeset_strm)
FORWARD(SIf499bb5c421377e7, sqlite3session_create)
FORWARD(SIecd4a7ef4a5968a1, sqlite3session_diff)
FORWARD(SIb4e97c410be9a2cf, sqlite3session_patchset)
FORWARD(SIdc6920f226dceb74, sqlite3session_patchset_strm)
FORWARD(SI4983499b64278231, sqlite3_column_type)
FORWARD(SIa0f9dd1158cbfb0c, sqlite3_value_type)
FORWARD(SI4ceb9ee614df7639, sqlite3_busy_handler)
FORWARD(SIfc350ae509dc2b53, sqlite3_free)
FORWARD(SI3723ba2973e3b57b, sqlite3_interrupt)
FORWARD(SI950480ab972e108d, sqlite3_log)
FORWARD(SI0a8f1a0337a9feb7, sqlite3_progress_handler)
FORWARD(SIfca3960780d005fa, sqlite3_result_blob)
FORWARD(SI24bb313f312e2857, sqlite3_result_double)
FORWARD(SIca6f27da046939cc, sqlite3_result_error)
FORWARD(SI36e67160052f7f69, sqlite3_result_error16)
FORWARD(SI633e1c91fb9a8aa1, sqlite3_result_error_code)
FORWARD(SI943321d364f02e5d, sqlite3_result_error_nomem)
FORWARD(SI69d8a1d378771295, sqlite3_result_error_toobig)
FORWARD(SIcd6b4ac0aeff7202, sqlite3_result_int)
FORWARD(SI1527d54f96ad891e, sqlite3_result_int64)
FORWARD(SI21d24eac30bb9014, sqlite3_result_null)
FORWARD(SI9196a02c851acbfb, sqlite3_result_text)
FORWARD(SIc38599462746964c, sqlite3_result_text16)
FORWARD(SI23e7cf9c8e559e93, sqlite3_result_value)
FORWARD(SI4987aea8bdedf163, sqlite3_result_zeroblob)
FORWARD(SI12409cae6ddf2f1e, sqlite3changegroup_delete)
FORWARD(SI6901b186cfd089f2, sqlite3session_delete)
FORWARD(SI94d8f51c6c1db577, sqlite3session_table_filter)
FORWARD(SIada7f27769d7f95b, sqlite3_compileoption_used)  /* interop_compileoption_used */
FORWARD(SIc2d8715ee8c9e908, sqlite3_compileoption_get)   /* interop_compileoption_get */
FORWARD(SI075258fe7332f5c9, sqlite3_libversion)          /* interop_libversion */
FORWARD(SIab3ed5feb3c43f0c, sqlite3_sourceid)            /* interop_sourceid */
FORWARD(SI6e6c544c028b2de9, sqlite3_changes)             /* sqlite3_changes_interop */
FORWARD(SI24f5c83eaddd65e8, sqlite3_msize)               /* sqlite3_malloc_size_interop */
FORWARD(SI7cd7250399b1ea60, sqlite3_backup_finish)       /* sqlite3_backup_finish_interop */
FORWARD(SIf8090240c1414098, sqlite3_blob_close)          /* sqlite3_blob_close_interop */
FORWARD(SIa1d7e21a548b910c, sqlite3_close_v2)            /* sqlite3_close_interop */
FORWARD(SIdbbe1b52f304f379, sqlite3_finalize)            /* sqlite3_finalize_interop */
FORWARD(SI7a4943591207dd14, sqlite3_reset)               /* sqlite3_reset_interop */

/* A string with its length in bytes. */
static const char *utf8_with_length(const char *text, int *length)
{
    *length = text ? (int)strlen(text) : 0;
    return text;
}

static const void *utf16_with_length(const void *text, int *length)
{
    const unsigned short *unit = text;
    int count = 0;
    while (unit && unit[count])
        count++;
    *length = count * 2;
    return text;
}

#define COLUMN_STRING(symbol, function, with_length) \
    const void *symbol(sqlite3_stmt *stmt, int index, int *length) { return with_length(function(stmt, index), length); }

COLUMN_STRING(SI64119fb980b7e962, sqlite3_column_name, utf8_with_length)               /* sqlite3_column_name_interop */
COLUMN_STRING(SIc5d5610a73781fac, sqlite3_column_name16, utf16_with_length)            /* sqlite3_column_name16_interop */
COLUMN_STRING(SI8dd2c969f2a6a31e, sqlite3_column_decltype, utf8_with_length)           /* sqlite3_column_decltype_interop */
COLUMN_STRING(SI9ea49276dcf9849f, sqlite3_column_decltype16, utf16_with_length)        /* sqlite3_column_decltype16_interop */
COLUMN_STRING(SI7da3b9691a73b4a2, sqlite3_column_database_name, utf8_with_length)      /* sqlite3_column_database_name_interop */
COLUMN_STRING(SIeea5cda6d9846aa5, sqlite3_column_database_name16, utf16_with_length)   /* sqlite3_column_database_name16_interop */
COLUMN_STRING(SI0fe7fecb92f1b44b, sqlite3_column_table_name, utf8_with_length)         /* sqlite3_column_table_name_interop */
COLUMN_STRING(SI72b05b1ad5f34d61, sqlite3_column_table_name16, utf16_with_length)      /* sqlite3_column_table_name16_interop */
COLUMN_STRING(SIdeb28053ce71d5b4, sqlite3_column_origin_name, utf8_with_length)        /* sqlite3_column_origin_name_interop */
COLUMN_STRING(SI57335d3e329eea8d, sqlite3_column_origin_name16, utf16_with_length)     /* sqlite3_column_origin_name16_interop */
COLUMN_STRING(SIa9b758d3ae2e9aea, sqlite3_bind_parameter_name, utf8_with_length)       /* sqlite3_bind_parameter_name_interop */

/* sqlite3_column_text_interop */
const unsigned char *SIe2cb515ade8c0235(sqlite3_stmt *stmt, int index, int *length)
{
    const unsigned char *text = sqlite3_column_text(stmt, index);
    *length = sqlite3_column_bytes(stmt, index);
    return text;
}

/* sqlite3_column_text16_interop */
const void *SIb84ee16d149e7562(sqlite3_stmt *stmt, int index, int *length)
{
    const void *text = sqlite3_column_text16(stmt, index);
    *length = sqlite3_column_bytes16(stmt, index);
    return text;
}

/* sqlite3_value_text_interop */
const unsigned char *SI013768ea228eaf06(sqlite3_value *value, int *length)
{
    const unsigned char *text = sqlite3_value_text(value);
    *length = sqlite3_value_bytes(value);
    return text;
}

/* sqlite3_value_text16_interop */
const void *SIa8e1a742a358dc07(sqlite3_value *value, int *length)
{
    const void *text = sqlite3_value_text16(value);
    *length = sqlite3_value_bytes16(value);
    return text;
}

/* sqlite3_errmsg_interop */
const char *SI9bf461db9bf83c22(sqlite3 *db, int *length)
{
    return utf8_with_length(sqlite3_errmsg(db), length);
}

/* The rows changed by the last statement; the provider's inserts read it back. */
static void last_rows_affected(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context)));
}

/* sqlite3_open_interop */
int SIfcfad09d1b0a60ec(const char *utf8Filename, const char *vfsName, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(utf8Filename, db, flags, vfsName);
    if (rc == SQLITE_OK)
        rc = sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    return rc;
}

/* sqlite3_open16_interop: the managed side hands it the file name in UTF-8 too. */
int SId00f524badf4f5cf(const char *utf8Filename, const char *vfsName, int flags, int extFuncs, sqlite3 **db)
{
    return SIfcfad09d1b0a60ec(utf8Filename, vfsName, flags, extFuncs, db);
}

/* sqlite3_prepare_interop */
int SIdca7c218fe9393fb(sqlite3 *db, const char *sql, int nBytes, sqlite3_stmt **stmt, const char **remain, int *nRemain)
{
    const char *tail = 0;
    int rc = sqlite3_prepare_v2(db, sql, nBytes, stmt, &tail);
    *remain = tail;
    *nRemain = tail ? nBytes - (int)(tail - sql) : 0;
    return rc;
}

/* sqlite3_create_function_interop; needCollSeq asks for an internal SQLite hook and is not used. */
int SIb391996b7b633820(sqlite3 *db, const char *name, int nArgs, int nType, void *pvUser,
                       void (*func)(sqlite3_context *, int, sqlite3_value **),
                       void (*fstep)(sqlite3_context *, int, sqlite3_value **),
                       void (*ffinal)(sqlite3_context *), int needCollSeq)
{
    return sqlite3_create_function(db, name, nArgs, nType, pvUser, func, fstep, ffinal);
}

/* sqlite3_table_column_metadata_interop */
int SIc8c63d94dd03040b(sqlite3 *db, const char *dbName, const char *tblName, const char *colName,
                       const char **dataType, const char **collSeq, int *notNull, int *primaryKey,
                       int *autoInc, int *dtLen, int *csLen)
{
    int rc = sqlite3_table_column_metadata(db, dbName, tblName, colName, dataType, collSeq, notNull, primaryKey, autoInc);
    if (rc == SQLITE_OK)
    {
        utf8_with_length(*dataType, dtLen);
        utf8_with_length(*collSeq, csLen);
    }
    return rc;
}
