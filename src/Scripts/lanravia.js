/*
 * Lanravia 后台页面：列表（div.lanravia-grid）、表单（form.lanravia-form）和提示 Alert。
 * 接口以 POST 表单提交，返回 ResultModel：{ success, showMessage, content }。
 */
(function ($) {
    'use strict';

    /*
     * 提示：message 显示 time 秒（0：点击才关闭）后执行 action：
     * 'back' 返回上一页，'reload' 刷新，其他非空文本为要打开的地址；type 为 'error' 时以错误样式显示
     */
    window.Alert = function (message, time, action, unused, type) {
        var error = type === 'error';
        var box = $('<div class="lanravia-alert"></div>').text(message || '').css({
            position: 'fixed', top: '16px', left: '50%', transform: 'translateX(-50%)', zIndex: 1000, cursor: 'pointer',
            padding: '10px 20px', background: '#fff', border: '1px solid ' + (error ? '#c00' : '#888'), color: error ? '#c00' : '#000'
        }).appendTo('body');
        var closed = false;
        function close() {
            if (closed) return;
            closed = true;
            box.remove();
            if (action === 'back') {
                if (history.length > 1) history.back();
                else if (window.Lanravia_MainUrl) location.href = window.Lanravia_MainUrl;
            }
            else if (action === 'reload') location.reload();
            else if (action) location.href = action;
        }
        box.on('click', close);
        if (time > 0) setTimeout(close, time * 1000);
    };

    // 提交表单数据（FormData 时以 multipart 提交）；失败的请求（如 403）也交回其 ResultModel
    function post(url, data, done) {
        var multipart = data instanceof FormData;
        $.ajax({ type: 'POST', url: url, data: data, dataType: 'json', processData: !multipart, contentType: multipart ? false : 'application/x-www-form-urlencoded; charset=UTF-8' }).done(done).fail(function (xhr) {
            var result = null;
            try { result = JSON.parse(xhr.responseText); } catch (e) { }
            done(result && typeof result.success === 'boolean' ? result : { success: false, showMessage: xhr.status + ' ' + xhr.statusText });
        });
    }

    function showResult(result) {
        Alert(result.showMessage, 2, '', false, result.success ? 'success' : 'error');
    }

    function initGrid(grid) {
        var table = grid.find('table.grid-table'), search = grid.find('form.grid-search'), pager = grid.find('.grid-pager');
        var columns = table.find('thead th').slice(1).map(function () { return $(this); }).get();
        var alerts = grid.data('alert') || {};
        var usePager = grid.data('pager') === true, page = 1, rp = usePager ? 20 : 2000;

        function t(text) { return alerts[text] || text; }

        function searchData() {
            var data = {};
            $.each(search.serializeArray(), function (i, field) { data[field.name] = field.value; });
            return data;
        }

        function load(p) {
            page = p || page;
            post(grid.data('url'), $.extend(searchData(), { page: page, rp: rp }), function (result) {
                if (result.success) render(result.content);
                else showResult(result);
            });
        }

        function cell(th, row, value) {
            var td = $('<td></td>').css('text-align', th.css('text-align'));
            if (th.css('display') === 'none') td.hide();
            var kind = th.data('kind');
            if (kind === 'switch') {
                $('<input type="checkbox" class="grid-switch" />').prop('checked', value === true || String(value).toLowerCase() === 'true')
                    .on('change', function () {
                        post(th.data('url'), { id: row.id, status: this.checked }, function (result) { showResult(result); load(); });
                    }).appendTo(td);
            }
            else if (kind === 'button' && th.data('open')) {
                $('<a></a>').addClass(th.data('css')).attr('href', th.data('url').replace('{id}', encodeURIComponent(value))).text(th.text()).appendTo(td);
            }
            else if (kind === 'button') {
                // 提交该行：id 和 move（上移、下移按钮的值），连同当前的搜索条件
                $('<button type="button"></button>').addClass(th.data('css')).text(th.text()).on('click', function () {
                    post(th.data('url'), $.extend(searchData(), { id: row.id, move: value }), function (result) { showResult(result); load(); });
                }).appendTo(td);
            }
            else {
                td.html(value === null || value === undefined ? '' : String(value));
            }
            return td;
        }

        function render(content) {
            var body = table.find('tbody').empty();
            table.find('.grid-check-all').prop('checked', false);
            $.each(content.rows || [], function (r, row) {
                var tr = $('<tr></tr>').appendTo(body);
                $('<td></td>').append($('<input type="checkbox" class="grid-check" />').val(row.id)).appendTo(tr);
                $.each(columns, function (i, th) { tr.append(cell(th, row, row.cell[i])); });
            });
            if (!usePager) return;
            var pages = Math.max(1, Math.ceil((content.total || 0) / rp));
            pager.empty()
                .append($('<button type="button">&lsaquo;</button>').prop('disabled', page <= 1).on('click', function () { load(page - 1); }))
                .append(' ' + page + ' / ' + pages + ' (' + (content.total || 0) + ') ')
                .append($('<button type="button">&rsaquo;</button>').prop('disabled', page >= pages).on('click', function () { load(page + 1); }));
        }

        search.on('submit', function (e) {
            e.preventDefault();
            load(1);
        });
        table.find('.grid-check-all').on('change', function () {
            table.find('tbody .grid-check').prop('checked', this.checked);
        });
        // 顶部按钮：打开页面，或提交选中行的 id（以逗号分隔）和搜索条件中选择的分类（<tableId>_channelId）
        grid.find('.grid-buttons button').on('click', function () {
            var button = $(this);
            if (button.data('open')) {
                location.href = button.data('url');
                return;
            }
            var ids = table.find('tbody .grid-check:checked').map(function () { return this.value; }).get();
            if (!ids.length) {
                Alert(t('请选择要操作的信息'), 2, '', false, 'error');
                return;
            }
            if (!confirm(button.text() + ': ' + t('确定要执行此操作吗？'))) return;
            var data = { id: ids.join(',') };
            data[grid.attr('id') + '_channelId'] = search.find('[name=LinkChannelId]').val() || '';
            post(button.data('url'), data, function (result) { showResult(result); if (result.success) load(); });
        });
        load(1);
    }

    // 表单：提交到接口，显示结果；content 为 "location" 时回到列表，为 "?lid=N" 时以该分类重新打开本页
    function initForm(form) {
        // 图片：选中的文件上传后，其地址填入路径框（data-for）
        form.find('input.form-upload').on('change', function () {
            var input = this, data = new FormData();
            if (!input.files.length) return;
            data.append('file', input.files[0]);
            post($(input).data('url'), data, function (result) {
                input.value = '';
                if (result.success) form.find('[name="' + $(input).data('for') + '"]').val(result.content);
                else Alert(result.showMessage, 3, '', false, 'error');
            });
        });
        form.on('submit', function (e) {
            e.preventDefault();
            var button = form.find('button[type=submit]').prop('disabled', true);
            post(form.data('url'), form.serialize(), function (result) {
                button.prop('disabled', false);
                var action = '';
                if (result.success && result.content === 'location') action = location.pathname.replace(/(Add|Edit)$/, 'List');
                else if (result.success && typeof result.content === 'string' && result.content.charAt(0) === '?') action = result.content;
                Alert(result.showMessage, result.success ? 1 : 3, action, false, result.success ? 'success' : 'error');
            });
        });
    }

    $(function () {
        $('div.lanravia-grid').each(function () { initGrid($(this)); });
        $('form.lanravia-form').each(function () { initForm($(this)); });
    });
})(jQuery);
